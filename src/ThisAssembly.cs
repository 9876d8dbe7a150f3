#pragma warning disable 1591

/// <summary>
/// Provides compile-time substitutions for various constants about the assembly.
/// </summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Nerdbank.GitVersioning.Tasks", "3.6.133.12845")]
internal static class ThisAssembly {
    
    /// <summary>
    /// The Release or Debug configuration for the assembly.
    /// </summary>
    internal const string AssemblyConfiguration = "Release";
    
    /// <summary>
    /// The commit ID the assembly was built from.
    /// </summary>
    internal const string GitCommitId = "5e652edc37818e5c167639e01f770adef9ae646b";
    
    /// <summary>
    /// The date of the commit the assembly was built from.
    /// </summary>
    internal static readonly System.DateTime GitCommitDate = new System.DateTime(639180517540000000, System.DateTimeKind.Utc);
    
    /// <summary>
    /// A semver 1.0 compliant short version string including the major.minor.build.revision.
    /// </summary>
    internal const string AssemblyFileVersion = "1.0.22.24165";
    
    /// <summary>
    /// A semver 2.0 compliant version string including major.minor.build and any prerelease and build metadata. This may exceed the 16-bit limits of <see cref="AssemblyFileVersion"/>.
    /// </summary>
    internal const string AssemblyInformationalVersion = "1.0.22+5e652edc37";
    
    /// <summary>
    /// The name of the assembly.
    /// </summary>
    internal const string AssemblyName = "Resto.Front.Api.ManzanaPlugin";
    
    /// <summary>
    /// The version of the assembly as know by the .NET runtime.
    /// </summary>
    internal const string AssemblyVersion = "1.0.0.0";
    
    /// <summary>
    /// The root namespace for this project.
    /// </summary>
    internal const string RootNamespace = "Resto.Front.Api.ManzanaPlugin";
    
    /// <summary>
    /// The title of the assembly.
    /// </summary>
    internal const string AssemblyTitle = "Resto.Front.Api.ManzanaPlugin";
    
    /// <summary>
    /// Whether this build is considered a prerelease.
    /// </summary>
    internal const bool IsPrerelease = false;
    
    /// <summary>
    /// Whether this build is considered a public release.
    /// </summary>
    internal const bool IsPublicRelease = true;
}

#pragma warning restore 1591
