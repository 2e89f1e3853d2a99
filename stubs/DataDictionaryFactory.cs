// Stand-in for the platform's data dictionary factory: it reads a dictionary from a dictionary file, here from an
// in-memory file store (a directory and a file name to the dictionary that file defines), and extends a base
// dictionary (read through IDataDictionary, also as a .NET wrapper) by the definitions of a file.
using System.Collections.Generic;
using System.IO;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;

namespace Zentevik.EvvaVex.Stubs
{
    public class DataDictionaryFactory : IDataDictionaryFactory
    {
        private readonly Dictionary<string, DataDictionary> files = new Dictionary<string, DataDictionary>();

        public void Write(string directoryName, string fileName, DataDictionary content)
        {
            files[Path.Combine(directoryName, fileName)] = content;
        }

        public IDataDictionary CreateDataDictionary(string directoryName, string fileName)
        {
            return DataDictionary.Extend(null, Read(directoryName, fileName));
        }

        public IDataDictionary CreateExtendedDataDictionary(IDataDictionary baseDictionary, string directoryName, string fileName)
        {
            DataDictionary file = Read(directoryName, fileName);
            return DataDictionary.Extend(baseDictionary, file);
        }

        private DataDictionary Read(string directoryName, string fileName)
        {
            DataDictionary content;
            if (!files.TryGetValue(Path.Combine(directoryName, fileName), out content))
                throw new NotPresentException("No dictionary file " + fileName + " in " + directoryName);
            return content;
        }
    }
}
