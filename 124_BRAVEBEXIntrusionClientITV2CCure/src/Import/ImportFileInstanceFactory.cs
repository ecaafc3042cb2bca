/*
 * Maps an import file type key to an IImportFile handler, building one XML handler and one CSV
 * handler on first use and returning those same shared instances on every later call.
 */
using System.Collections.Generic;
using BRAVEBEX.Intrusion.Client.ITV2CCureClient.Import.ImportUserInterface;
using BRAVEBEX.Intrusion.Client.ITV2CCureClient.Import.ImportUserViewModel;
using BRAVEBEX.Intrusion.Client.ITV2CCureClient.Properties;

namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient.Import
{
    public static class ImportFileInstanceFactory
    {
        private static readonly IDictionary<string, IImportFile> importFileTypes = new Dictionary<string, IImportFile>();
        public static IImportFile Create(string Type)
        {
            if (importFileTypes.Count == 0)
            {
                importFileTypes.Add(Resources.ImportXML, new ImportFileTypeXML(new XmlValidation(), new ImportItv2User()));
                importFileTypes.Add(Resources.ImportCSV, new ImportFileTypeCSV(new CsvValidation(), new ImportItv2User()));
            }
            // A key other than the two registered resource strings throws KeyNotFoundException
            // from the dictionary indexer.
            return importFileTypes[Type];
        }
    }
}
