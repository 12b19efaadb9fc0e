/*
 * Holds a prompt text and its keyword list, and builds the two strings a drag input needs from
 * them: the shown prompt with the keywords in brackets, and the bare keyword keys joined by
 * spaces.
 */
using System;
using System.Collections.Generic;
using System.Text;
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.ParametricModeling;
using Prisarix.Extensions;

namespace Prisarix.CadInterop.Jiging
{
	[PublicAPI]
	public sealed class DragPrompt
	{
		public DragPrompt([NotNull] string prompt)
		{
			Guard.ThrowIf.Argument.IsNull(prompt, nameof(prompt));

			Prompt = prompt;
			KeyWords = Array.Empty<PromptKeyword>();
		}

		public DragPrompt([NotNull] string prompt, [NotNull, ItemNotNull] IReadOnlyList<PromptKeyword> keyWords)
		{
			Guard.ThrowIf.Argument.IsNull(prompt, nameof(prompt));
			Guard.ThrowIf.Argument.IsNull(keyWords, nameof(keyWords));

			Prompt = prompt;
			KeyWords = keyWords;
		}

		[NotNull]
		public string Prompt { get; }

		[NotNull, ItemNotNull]
		public IReadOnlyList<PromptKeyword> KeyWords { get; }

		[NotNull]
		internal string BuildPrompt()
		{
			// With no keywords, the prompt is returned unchanged, so no empty brackets appear.
			if (KeyWords.IsEmpty()) return Prompt;

			var sb = new StringBuilder(Prompt);

			// No space is inserted before the bracket; any gap must already end Prompt.
			sb.Append("[");

			for (var i = 0; i < KeyWords.Count; i++)
			{
				if (i != 0)
				{
					sb.Append("/");
				}

				var keyWord = KeyWords[i];
				// Example: prompt "Pick " with keys A and B, described "Up" and "Down", gives
				// "Pick [A Up/B Down]".
				sb.Append($"{keyWord.Key} {keyWord.Description}");
			}

			sb.Append("]");

			return sb.ToString();
		}

		[NotNull]
		internal string BuildKeyWords()
		{
			// Keys are joined by single spaces, for example "A B". An empty list yields an empty
			// string. Count * 2 only sets the starting capacity.
			var sb = new StringBuilder(KeyWords.Count * 2);

			for (var i = 0; i < KeyWords.Count; i++)
			{
				if (i != 0)
				{
					sb.Append(" ");
				}

				var keyWord = KeyWords[i];
				sb.Append(keyWord.Key);
			}

			return sb.ToString();
		}
	}
}
