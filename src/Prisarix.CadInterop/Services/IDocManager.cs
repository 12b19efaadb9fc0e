using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Services
{
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    interface IDocManager
    {
        /// <summary>
        /// May return null, so callers must check before use.
        /// </summary>
        [MustUseReturnValue]
        [CanBeNull]
        ICadDocument Document([NotNull] ICadDatabase database);

        /// <summary>
        /// The list is never null and holds no null documents.
        /// </summary>
        [MustUseReturnValue]
        [NotNull]
        [ItemNotNull]
        IReadOnlyList<ICadDocument> GetDocuments();

        [MustUseReturnValue]
        int DocumentCount();

        [MustUseReturnValue]
        [CanBeNull]
        ICadDocument ActiveDocument();

        [MustUseReturnValue]
        bool IsApplicationContext();

        void ExecuteInApplicationContext([NotNull] ApplicationContextDelegate applicationContextDelegate);

        /// <summary>
        /// Unlike the command-line managers, this reports no result and adds setFocus, which is off
        /// by default.
        /// </summary>
        void SendStringToExecute([NotNull] string @string, bool activate = true, bool wrapUpInactiveDoc = false,
            bool echoString = true, bool setFocus = false);

        /// <summary>
        /// Запретить активацию открытого динамически документа
        /// </summary>
        void DisableDocumentActivation();

        /// <summary>
        /// Разрешить активацию открытого динамически документа
        /// </summary>
        void EnableDocumentActivation();

        /// <summary>
        /// Получить статус разрешена ли сейчас активация документов
        /// </summary>
        /// <returns>True - включена, иначе - False</returns>
        [MustUseReturnValue]
        bool IsDocumentActivationEnabled();

        /// <summary>
        /// Создать новый документ на основе указанного шаблона.
        /// </summary>
        /// <param name="templateName">Имя шаблона, на основании которого создается новый документ.</param>
        [MustUseReturnValue]
        [NotNull]
        ICadDocument AppContextNewDocument([NotNull] string templateName);

        /// <summary>
        /// Open of the drawing. The drawing may be opened for read/write or for reading only. The mode of opening depends on the setting of the file attribute in the file system. If file has read/write attribute, it may be open for read/write.
        /// </summary>
        /// <remarks>
        /// Метод открывает и активизирует указанный документ. При использовании на открытом документе
        /// документ делают текущим.
        /// </remarks>
        /// <param name="drawingName">Имя файла чертежа</param>
        /// <returns>True, если документ открыт, иначе False.</returns>
        [MustUseReturnValue]
        [ContractAnnotation("=> true, document : notnull; => false")]
        bool TryAppContextOpenDocument([NotNull] string drawingName, out ICadDocument document);
        
        /// <summary>
        /// Unlike TryAppContextOpenDocument, it reports no outcome to the caller.
        /// </summary>
        void AppContextOpenDocument([NotNull] IDocOpenParams parameters);
        
        /// <summary>
        /// False leaves database null.
        /// </summary>
        [MustUseReturnValue]
        [ContractAnnotation("=> true, database : notnull; => false, database : null")]
        bool TryOpenDatabase([NotNull] string filePath, out ICadDatabase database);

        void ReleaseDatabase([NotNull] ICadDatabase database);

        bool TryNewDocument([NotNull] string filePath, [NotNull] string templateName, DatabaseVisualStyle visualStyle);

        void OpenDocument();

        /// <summary>
        /// Масштабирование изображения в окне документа
        /// </summary>
        void ZoomTo([NotNull] ICadDocument document, [NotNull] DbExtents dbExtents, double scale);

        /// <summary>
        /// Метод открывает базу данных для чтения и записи. Если файла нет - создает пустую базу данных. 
        /// </summary>
        /// <param name="path">Полный путь к файлу, из которого нужно считать информацию.</param>
        /// <returns>Id считанной базы данных</returns>
        [NotNull]
        CadDatabaseId OpenOrCreateDatabase([NotNull] string path);

        /// <summary>
        /// Метод создает пустую базу данных.
        /// </summary>
        /// <returns>Id базы данных</returns>
        [NotNull]
        CadDatabaseId CreateEmptyDatabase();

        /// <summary>
        /// Writes the database to the given path and releases it in one call.
        /// </summary>
        void WriteAndReleaseDatabase(
            [NotNull] ICadDatabase database,
            [NotNull] string path);
    }
}
