namespace CMS.Framework.Diagnostics
{
    using System;
    
    /// <summary>
    /// Assembly-level build-stamped version information.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Nerdbank.GitVersioning.Tasks", "3.6.139.59561")]
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    internal static partial class ThisAssembly {
        /// <summary>
        /// The Git commit hash of the sources used to build this assembly, if available.
        /// </summary>
        internal const string GitCommitId = "53f9e92aa0d7ef3e0de5c8ef7836f2865cc098e7";
        
        /// <summary>
        /// The Git commit date of the sources used to build this assembly, if available.
        /// </summary>
        internal static readonly global::System.DateTime GitCommitDate = new global::System.DateTime(638584512980000000L, global::System.DateTimeKind.Utc);
        
        /// <summary>
        /// Gets the version of the assembly, as specified by the AssemblyVersion attribute.
        /// </summary>
        internal const string AssemblyVersion = "2.16.0.0";
        
        /// <summary>
        /// Gets the version of the assembly, as specified by the AssemblyFileVersion attribute.
        /// </summary>
        internal const string AssemblyFileVersion = "2.16.1.1";
        
        /// <summary>
        /// Gets the version of the assembly, as specified by the AssemblyInformationalVersion attribute.
        /// </summary>
        internal const string AssemblyInformationalVersion = "2.16.1.1+53f9e92aa0";
        
        /// <summary>
        /// Gets the value of the AssemblyName attribute.
        /// </summary>
        internal const string AssemblyName = "CMS.Framework.Diagnostics";
        
        /// <summary>
        /// Gets the value of the AssemblyTitle attribute.
        /// </summary>
        internal const string AssemblyTitle = "CMS.Framework.Diagnostics";
        
        /// <summary>
        /// Gets the value of the root namespace, based on project default namespace or assembly name.
        /// </summary>
        internal const string RootNamespace = "CMS.Framework.Diagnostics";
        
        /// <summary>
        /// Gets a value indicating whether this build is (likely) a publicly-released build of the project.
        /// </summary>
        internal const bool IsPublicRelease = true;
        
        /// <summary>
        /// Gets a value indicating whether this build is a pre-release build of the project.
        /// </summary>
        internal const bool IsPrerelease = false;
        
        /// <summary>
        /// Gets the configuration of the build.
        /// </summary>
        internal const string AssemblyConfiguration = "Release";
    }
}
