/*
 * Holds the shared-parameter group name that FamilyCreator uses for custom text parameters.
 */
namespace TelbeNix
{
    class Globals
    {
        public const string ParameterDefinitionGroup = "LanleVia"; 

        public Globals() { }
    }
}
