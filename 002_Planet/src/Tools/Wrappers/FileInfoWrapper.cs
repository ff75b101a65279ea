/*
 * Reads, writes, deletes and checks one file through a single FileInfo. SetFileName must run
 * before the other members, since they all use _fileInfo. Except for Exists, each member catches
 * any exception and logs it under the Tools component instead of throwing.
 */
using System.IO;

namespace Planet.Tools.Wrappers {
    public class FileInfoWrapper : IFileInfoWrapper {
        #region Properties

        /// <summary>
        /// Stays as it was if the FileInfo constructor throws in SetFileName.
        /// </summary>
        private FileInfo _fileInfo;

        #endregion

        #region Public properties

        public bool Exists {
            get { return _fileInfo.Exists; }
        }

        #endregion

        #region Methods

        public void Delete() {
            try {
                _fileInfo.Delete();
            }
            catch (System.Exception e) {
                SLogger.LogException(SLogger.LogComponents.Tools, e);
            }
        }

        public string ReadAllText() {
            try {
                return File.ReadAllText(_fileInfo.FullName);
            }
            catch (System.Exception e) {
                SLogger.LogException(SLogger.LogComponents.Tools, e);
                // An empty string here looks the same as reading an empty file.
                return string.Empty;
            }
        }

        public void SetFileName(string fileName) {
            try {
                _fileInfo = new FileInfo(fileName);
            }
            catch (System.Exception e) {
                SLogger.LogException(SLogger.LogComponents.Tools, e);
            }
        }

        public void WriteAllText(string text) {
            try {
                File.WriteAllText(_fileInfo.FullName, text);
            }
            catch (System.Exception e) {
                SLogger.LogException(SLogger.LogComponents.Tools, e);
            }
        }

        #endregion
    }
}
