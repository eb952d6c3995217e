using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace GarteTo.DataManager.DataExchange.Syncronization.CloudStorage
{
    /// <summary>
    /// Paths are strings in the storage's own form; listing, reading, uploading, creating and
    /// deleting all address items by them.
    /// </summary>
    public interface ICloudStorage
    {
        ICloudStorageInfo Info { get; }
        Task<CloudStorageItem> GetInfo(string path);

        /// <summary>
        /// Получить содержимое кореневой папки
        /// </summary>
        Task<IReadOnlyList<CloudStorageItem>> GetFloderContent();

        /// <summary>
        /// Unlike the parameterless overload, lists the folder at the given path rather than the
        /// root.
        /// </summary>
        Task<IReadOnlyList<CloudStorageItem>> GetFolderContent(string path);

        /// <summary>
        /// The returned stream is handed to the caller, without progress or cancellation.
        /// </summary>
        Task<Stream> ReadFile(string path);

        /// <summary>
        /// Plain upload from the given stream, with no progress reporting or cancellation token.
        /// </summary>
        Task UploadFile(string path, Stream contentStream);

        /// <summary>
        /// Загружает файл с отслеживанием состояниия
        /// </summary>
        /// <param name="path">Путь к файлу</param>
        /// <param name="stream">Поток для записи данных файла</param>
        /// <param name="progressCallback">Колбек для рапортов о состоянии загрузки</param>
        Task ReadFileAsync(string path, Stream stream, Action<double> progressCallback, CancellationToken token);

        /// <summary>
        /// Загружает файл с отслеживанием состояниия
        /// </summary>
        /// <param name="path">Путь к файлу</param>
        /// <param name="stream">Поток для записи данных файла</param>
        /// <param name="progressCallback">Колбек для рапортов о состоянии загрузки</param>
        Task UploadFileAsync(string path, Stream stream, Action<double> progressCallback, CancellationToken token);

        /// <summary>
        /// Takes only a path and reports nothing back beyond task completion.
        /// </summary>
        Task CreateFolder(string path);

        Task Delete(string path);
    }
}
