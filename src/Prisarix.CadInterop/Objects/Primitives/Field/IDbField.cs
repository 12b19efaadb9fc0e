/*
 * Drawable field object in the drawing database. It covers binding to an owner property, state and
 * evaluation flags from the sibling enums, the field code, child count, format, evaluated value,
 * and an optional hyperlink.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.Field
{
    [PublicAPI]
    public interface IDbField : ICadDbObject, IGiDrawable
    {
        void SetInObject(ObjectId owner, [NotNull] string propertyName);

        void PostInDatabase([NotNull] CadDatabaseCookie pDb);

        FieldState State { get; }

        EvalStatus EvaluationStatus { get; }

        EvalOption EvaluationOption { get; set; }

        FilingOption FilingOption { get; set; }

        [NotNull]
        string EvaluatorId { get; set; }

        bool IsTextField { get; }

        void ConvertToTextField();

        [NotNull]
        string GetFieldCode(FieldCodeFlag nFlag);

        /// <summary>
        /// flags defaults to FieldCode and childFields to null; both the array and its items may be
        /// null.
        /// </summary>
        void SetFieldCode(
            [NotNull] string fieldCode,
            FieldCodeFlag flags = FieldCodeFlag.FieldCode,
            [CanBeNull] IDbField?[]? childFields = null);

        int ChildCount { get; }

        [NotNull]
        string Format { get; set; }

        /// <summary>
        /// context is a plain int, and the out parameter reports a field count.
        /// </summary>
        void Evaluate(int context, [NotNull] CadDatabaseCookie database, out int fieldsNumber);

        [NotNull]
        string GetValue();

        bool HasHyperlink { get; }

        void GetHyperlink([NotNull] out string name, [NotNull] out string description, [NotNull] out string subLocation,
            [NotNull] out string displayString, out int flag);

        /// <summary>
        /// subLocation may be null and defaults to null.
        /// </summary>
        void SetHyperlink([NotNull] string name, [NotNull] string description, [CanBeNull] string subLocation = null);

        void RemoveHyperlink();
    }
}
