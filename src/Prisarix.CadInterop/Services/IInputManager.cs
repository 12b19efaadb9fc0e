/*
 * Prompts the user for points, angles, key words, text, distances, integers and reals, and prints
 * a line of text. Each Try method reports success as a bool that the caller must use and hands the
 * value out through an out parameter; most also take a prompt and an isCadContext flag. Key word
 * prompts are the exception, returning a KeyWordStatus of Ok, Cancel or None instead of a bool.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Services
{
    interface IInputManager
    {
        /// <summary>
        /// Point prompts also hand out MonitorData beside the point and take the document cookie
        /// the prompt runs in; the start point overload differs only by its extra CadPoint3D.
        /// </summary>
        [MustUseReturnValue]
        bool TryGetPoint([NotNull] CadDocumentCookie document, CadPoint3D startPoint, [NotNull] string prompt, bool isCadContext,
            out CadPoint3D point, out MonitorData monitorData);

        [MustUseReturnValue]
        bool TryGetPoint([NotNull] CadDocumentCookie document, [NotNull] string prompt, bool isCadContext,
            out CadPoint3D point, out MonitorData monitorData);

        [MustUseReturnValue]
        bool TryGetAngle(CadPoint3D startPoint, [NotNull] string prompt, bool isCadContext, out double angle);

        [MustUseReturnValue]
        bool TryGetAngle([NotNull] string prompt, bool isCadContext, out double angle);

        /// <summary>
        /// keyWords is a single non-null string holding the allowed key words, and the chosen one
        /// comes back through keyWord.
        /// </summary>
        [MustUseReturnValue]
        KeyWordStatus TryGetKeyWord([NotNull] string prompt, [NotNull] string keyWords, TextInputOptions flags, bool isCadContext,
            out string keyWord);

        [MustUseReturnValue]
        bool TryGetText(out string text);

        [MustUseReturnValue]
        bool TryGetDistance(CadPoint3D startPoint, [NotNull] string prompt, out double distance);

        [MustUseReturnValue]
        bool TryGetInt([NotNull] string prompt, bool isCadContext, out int result);

        [MustUseReturnValue]
        bool TryGetReal([NotNull] string prompt, bool isCadContext, out double result);

        void Print([NotNull] string @string);
    }
}
