/*
 * Pairs a drag status with the keyword that was chosen; the keyword is null unless one is passed
 * in.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Jiging
{
	[PublicAPI]
	public struct DragResult
	{
		public DragResult(DragStatus dragStatus, [CanBeNull] PromptKeyword promptKeyword = default)
		{
			DragStatus = dragStatus;
			PromptKeyword = promptKeyword;
		}

		public DragStatus DragStatus { get; }

		[CanBeNull]
		public PromptKeyword PromptKeyword { get; }
	}
}
