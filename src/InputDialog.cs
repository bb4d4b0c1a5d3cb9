/*
 * Modal text-entry form. Callers set Prompt and Value before ShowDialog. InputDialog_Load copies
 * them into the label and text box and sets translated button captions. OK copies the typed text
 * back into Value; Cancel leaves Value as it was before the dialog opened.
 */
using System;
using System.Windows.Forms;

namespace TelbeNix
{
    public partial class InputDialog : Form
    {
        #region Parameters

        private string m_prompt = "";
        public string Prompt
        {
            set { m_prompt = value; }
            get { return m_prompt; }
        }

        private string m_value = "";
        public string Value
        {
            set { m_value = value; }
            get { return m_value; }
        }

        #endregion

        public InputDialog()
        {
            InitializeComponent();
        }

        private void InputDialog_Load(object sender, EventArgs e)
        {
            Translations translations = PlugIn.Instance.Translations;

            bnOK.Text = translations.get("BCL.Dialog.OK");
            bnCancel.Text = translations.get("BCL.Dialog.Cancel");
            
            // Prompt and Value are read only when the form loads, so changes made after that are
            // not shown.
            lblPrompt.Text = m_prompt;
            txtInput.Text = m_value;
        }

        private void bnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        private void bnOK_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            // DialogResult is set before Close so that ShowDialog returns OK to promptFamilyName.
            m_value = txtInput.Text;
            this.Close();
        }
    }
}
