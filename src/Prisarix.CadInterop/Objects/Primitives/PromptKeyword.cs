/*
 * Describes a prompt keyword as a single uppercase letter plus a required description, and rejects
 * anything else at construction.
 */
using System;
using JetBrains.Annotations;
using Prisarix.Common.Guard;

namespace Prisarix.CadInterop.Objects.Primitives
{
    [PublicAPI]
    public sealed class PromptKeyword
    {
        public PromptKeyword(char key, [NotNull] string description)
        {
            Guard.ThrowIf.Argument.IsNull(description, nameof(description));
            // The checks run in this order, so '5' fails the letter check, 'a' passes it but fails
            // the lowercase check, and 'A' passes both. A letter that has no case also passes,
            // because char.IsLower is false for it.
            ThrowIfCharIsNotLetter(key);
            ThrowIfCharIsLower(key);
            Key = key;
            Description = description;
        }

        private static void ThrowIfCharIsLower(char key)
        {
            if (char.IsLower(key))
            {
                throw new ArgumentException($"{key} must be a upper letter!");
            }
        }

        private static void ThrowIfCharIsNotLetter(char key)
        {
            if (!char.IsLetter(key))
            {
                throw new ArgumentException($"{key} must be a letter!");
            }
        }

        public char Key { get; }
        [NotNull]
        public string Description { get; }
    }
}
