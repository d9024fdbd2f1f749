using System.Resources;

namespace ThreatModeling.Resources
{
    /// <summary>
    /// The error messages of Errors.resx, shared by the model and the main program.
    /// </summary>
    public static class Errors
    {
        private static readonly ResourceManager _resources =
            new ResourceManager("ThreatModeling.Resources.Errors", typeof(Errors).Assembly);

        public static string ArgumentNotDefined => _resources.GetString(nameof(ArgumentNotDefined));
        public static string UnknownProperty => _resources.GetString(nameof(UnknownProperty));
    }
}
