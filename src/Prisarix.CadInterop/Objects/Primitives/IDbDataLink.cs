using System;

namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// Links the drawing to an external data source given by DataAdapterId and ConnectionString.
    /// GetTargets lists the tables and table styles it feeds.
    /// </summary>
    [PublicAPI]
    public interface IDbDataLink : ICadDbObject
    {
        /// <summary>
        /// Name associated with this DataLink object.
        /// </summary>
        [NotNull]
        string Name { get; set; }

        /// <summary>
        /// Description associated with this DataLink object.
        /// </summary>
        [NotNull]
        string Description { get; set; }

        /// <summary>
        /// Tooltip associated with the DataLink object.
        /// </summary>
        [NotNull]
        string ToolTip { get; set; }

        /// <summary>
        /// Data adapter identifier associated with the DataLink object.
        /// </summary>
        [NotNull]
        string DataAdapterId { get; set; }

        /// <summary>
        /// Connection string associated with the DataLink object.
        /// </summary>
        [NotNull]
        string ConnectionString { get; set; }

        /// <summary>
        /// DataLink object's data link option.
        /// </summary>
        DataLinkOption DataLinkOption { get; set; }

        /// <summary>
        /// Checks whether a DataLink object is valid.
        /// </summary>
        bool IsValid { get; }

        /// <summary>
        /// Typed as a plain int, whereas Update takes the UpdateOption enum.
        /// </summary>
        int UpdateOption { get; set; }

        /// <summary>
        /// Updates data in the DataLink.
        /// </summary>
        /// <param name="updateDirection"><see cref="UpdateDirection"/> to perform</param>
        /// <param name="updateOption">option to use while updating</param>
        void Update(UpdateDirection updateDirection,UpdateOption updateOption);

        /// <summary>
        /// Returns information generated from last update as datetime and message.
        /// </summary>
        void GetUpdateStatus(out UpdateDirection updateDirection, out DateTime dateTime, [NotNull] out string message);

        /// <summary>
        /// Sets the message part of the status that GetUpdateStatus reports.
        /// </summary>
        void SetUpdateStatus(string errorMessage);

        /// <summary>
        /// Returns all the output objects (<see cref="IDbTable"/> | <see cref="IDbTableStyle"/>) attached to this DataLink object.
        /// </summary>
        [NotNull]
        ObjectId[] GetTargets();

        /// <summary>
        /// Returns source spreadsheets (like Excel) attached to this DataLink object based on source context.
        /// </summary>
        /// <param name="sourceContext">Context of source spreadsheet.</param>
        [NotNull]
        string[] GetSourceFiles(DataLinkGetSourceContext sourceContext);

        /// <summary>
        /// Replaces the full path with submitted base path (used in transfer spreadsheets).
        /// </summary>
        /// <param name="basePath">base path to use while repathing source files.</param>
        /// <param name="option"><see cref="PathOption"/> to use while repathing source files.</param>
        void RepathSourceFiles([NotNull] string basePath, PathOption option);
    }
}
