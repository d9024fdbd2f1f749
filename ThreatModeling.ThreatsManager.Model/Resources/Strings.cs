/*
 * Serves localized texts, each looked up afresh on every read of its property through one
 * ResourceManager over the resources embedded in the assembly that defines this class, using the
 * current UI culture; a name absent from the resources yields null.
 */
using System.Resources;

namespace ThreatModeling.Resources
{
    /// <summary>
    /// The texts of Strings.resx, shared by the model and the main program.
    /// </summary>
    public static class Strings
    {
        /// <summary>
        /// The base name must match the namespace-qualified name of the embedded resources, or the
        /// first lookup throws MissingManifestResourceException.
        /// </summary>
        private static readonly ResourceManager _resources =
            new ResourceManager("ThreatModeling.Resources.Strings", typeof(Strings).Assembly);

        public static string ApplicationName => _resources.GetString(nameof(ApplicationName));
        public static string SaveBeforeExiting => _resources.GetString(nameof(SaveBeforeExiting));
        public static string CaptionSaveBeforeExiting => _resources.GetString(nameof(CaptionSaveBeforeExiting));
        public static string SaveBeforeClosing => _resources.GetString(nameof(SaveBeforeClosing));
        public static string CaptionSaveBeforeClosing => _resources.GetString(nameof(CaptionSaveBeforeClosing));
        /// <summary>
        /// ThreatModel passes this to Path.ChangeExtension, so the companion file of marks shares
        /// the model file's name and folder and differs only in extension.
        /// </summary>
        public static string CompanionExtension => _resources.GetString(nameof(CompanionExtension));
        public static string ThreatPriority => _resources.GetString(nameof(ThreatPriority));
        public static string ThreatStatus => _resources.GetString(nameof(ThreatStatus));
        public static string ThreatPageName => _resources.GetString(nameof(ThreatPageName));
        public static string ThreatFlowName => _resources.GetString(nameof(ThreatFlowName));
        public static string ThreatSource => _resources.GetString(nameof(ThreatSource));
        public static string ThreatTarget => _resources.GetString(nameof(ThreatTarget));
        public static string ThreatChangedBy => _resources.GetString(nameof(ThreatChangedBy));
        public static string ThreatModifiedAt => _resources.GetString(nameof(ThreatModifiedAt));
    }
}
