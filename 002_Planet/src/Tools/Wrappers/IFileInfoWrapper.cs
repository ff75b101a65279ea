/*
 * Wraps one file chosen by SetFileName, with an existence check, delete, and whole-text read and
 * write.
 */
namespace Planet.Tools.Wrappers
{
    public interface IFileInfoWrapper
    {
        bool Exists { get; }

        void Delete();

        string ReadAllText();

        void SetFileName(string fileName);

        void WriteAllText(string text);
    }
}
