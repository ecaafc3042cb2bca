namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient
{
    /// <summary>
    /// FileType to select XML or CSV file to import
    /// </summary>
    enum FileType
    {
       /// <summary>
       /// Two choices only; no member is given an explicit value, so XML is 0 and is the default of
       /// an unset field.
       /// </summary>
       XML, CSV
    }

    /// <summary>
    /// ImportStatus to track each stage
    /// </summary>
    enum ImportStatus
    {
        /// <summary>
        /// Validation is declared first, so it is 0 and is the default stage.
        /// </summary>
        Validation,
        Import
    }
}
