namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// <para>Encapsulates the DatabaseSummaryInfo class present in an AutoCAD drawing.
    /// This interface encapsulates getting and setting of the summary statistics present in an AutoCAD drawing.
    /// It also gives access to custom summary information that has been added by a user.</para>
    /// </summary>
    [PublicAPI]
    public interface IDbDatabaseSummaryInfo
    {
        /// <summary>
        /// Title of the drawing.
        /// </summary>
        [NotNull]
        string Title { get; set; }

        /// <summary>
        /// Subject represented by the drawing.
        /// </summary>
        [NotNull]
        string Subject { get; set; }

        /// <summary>
        /// Author of the drawing.
        /// </summary>
        [NotNull]
        string Author { get; set; }

        /// <summary>
        /// Keywords associated with the drawing.
        /// </summary>
        [NotNull]
        string Keywords { get; set; }

        /// <summary>
        /// Comments associated with the drawing.
        /// </summary>
        [NotNull]
        string Comments { get; set; }

        /// <summary>
        /// Last saved by.
        /// </summary>
        [NotNull]
        string LastSavedBy { get; set; }

        /// <summary>
        /// The revision number.
        /// </summary>
        [NotNull]
        string RevisionNumber { get; set; }

        /// <summary>
        /// The hyperlink base.
        /// </summary>
        [NotNull]
        string HyperlinkBase { get; set; }

        /// <summary>
        /// The number of custom summary information being stored.
        /// </summary>
        int NumCustomInfo { get; }

        /// <summary>
        /// The database associated with this DatabaseSummaryInfo.
        /// </summary>
        [NotNull]
        CadDatabaseCookie Database { get; }

        /// <summary>
        /// Attaches a custom summary information, consisting of a key value pair, with this database summary
        /// </summary>
        /// <param name="key">The key to regard the value as.</param>
        /// <param name="value">The value to set.</param>
        void AddCustomSummaryInfo([NotNull] string key, [NotNull] string value);

        /// <summary>
        /// Deletes the custom summary information at the specified index.
        /// </summary>
        /// <param name="index">The index to delete the custom summary at.</param>
        void DeleteCustomSummaryInfo(int index);

        /// <summary>
        /// Deletes the custom summary information that matches the specified key value pair.
        /// </summary>
        /// <param name="key">The key to match.</param>
        void DeleteCustomSummaryInfo([NotNull] string key);

        /// <summary>
        /// Gets the custom summary information at the specified index.
        /// </summary>
        /// <param name="index">The index to get the custom summary info from.</param>
        /// <param name="key">The output key at the index.</param>
        /// <param name="value">The output value at the index.</param>
        void GetCustomSummaryInfo(int index, [NotNull] out string key, [NotNull] out string value);

        /// <summary>
        /// Sets the value for the specified index of custom summary info.
        /// </summary>
        /// <param name="index">The index to set the custom summary info at.</param>
        /// <param name="key">The key to set.</param>
        /// <param name="value">The value to set.</param>
        void SetCustomSummaryInfo(int index, [NotNull] string key, [NotNull] string value);

        /// <summary>
        /// Gets the corresponding value for the matching key value pair.
        /// </summary>
        /// <param name="customInfoKey">The key to match.</param>
        [NotNull]
        string GetCustomSummaryInfo([NotNull] string customInfoKey);

        /// <summary>
        /// Sets a custom summary info to the specified key value pair. If this key value pair already exists, the value will be replaced.
        /// value is null, and the key already exists, <see cref="DeleteCustomSummaryInfo(string)"/> will be called with the specified key.
        /// </summary>
        /// <param name="customInfoKey">The key to set.</param>
        /// <param name="value">The value to set. Pass in null to call <see cref="DeleteCustomSummaryInfo(int)"/> with the key.</param>
        void SetCustomSummaryInfo([NotNull] string customInfoKey, [NotNull] string value);
    }
}
