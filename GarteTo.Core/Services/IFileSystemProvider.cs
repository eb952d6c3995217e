/*
 * File system abstraction. It checks whether files and directories exist, creates files and
 * directories, and removes files. It also creates files or opens them for writing asynchronously
 * under a relative path, and returns the application folder path.
 */
using System.IO;
using System.Threading.Tasks;

namespace GarteTo.Core.Services
{
    public interface IFileSystemProvider
    {
        bool IsFilePresented(string filePath);
        bool IsDirectoryPresented(string relativePath);

        void CreateFile(string relativeFilePath);
        void CreateDirectory(string relativePath);

        void RemoveFile(string relativeFilePath);

        Task<string> CreateFile(string relativePath, string desiredFileName);
        Task<Stream> OpenFileForWrite(string relativePath, string fileName);

        string GetApplicationFolderPath();
    }
}
