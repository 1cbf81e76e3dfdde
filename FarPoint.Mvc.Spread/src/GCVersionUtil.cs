/// <summary>
/// Assembly metadata constants.
/// </summary>
internal static class GCVersionUtil
{
    public const string AssemblyCompany_Name = "GrapeCity Inc.";
    //AssemblyCopyright
    public const string Spread_AssemblyCopyright = "Copyright © 2009-2014 GrapeCity Inc.";
    //AssemblyCopyright 
    public const string SpreadDesigner_AssemblyCopyright = "Copyright © 2002-2014 GrapeCity Inc.";
    //ProductVersion 
    public const string ProductVersion = "7.40.20142.0";
    //ProductFileVersion 
    public const string ProductFileVersion = "7.40.20142.0";

    //AssemblyCopyright 
    public const string Ribbon_AssemblyCopyright = "Copyright © 2003-2013 GrapeCity Inc.";
    //AssemblyCopyright 
    public const string SpreadExtender_AssemblyCopyright = "Copyright © 2002-2014 GrapeCity Inc.";
}
