/*
 * Callback type passed to IDbMText.ExplodeFragments; it takes a fragment and returns an int.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.MText;

[PublicAPI]
public delegate int DbMTextFragmentEnumerator(DbMTextFragment fragment);
