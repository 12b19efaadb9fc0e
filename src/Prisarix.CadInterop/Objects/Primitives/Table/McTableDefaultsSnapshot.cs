using JetBrains.Annotations;



namespace Prisarix.CadInterop.Objects.Primitives.Table;


/// <summary>
///   A copy of the document-level defaults a table is created with.
/// </summary>
[PublicAPI]

public sealed record McTableDefaultsSnapshot( bool UpToDown
                                            , McTableHorizontalAlignment HorizontalAlignment
                                            , McTableVerticalAlignment VerticalAlignment
                                            , McTableHorizontalFit HorizontalFit
                                            , McTableVerticalFit VerticalFit
                                            , [NotNull] string TextStyle
                                            , double TextHeight
                                            , Color TextColor
                                            , McTablePageMode PageMode
                                            , int PageLength
                                            , double PageHeight
                                            , [NotNull] string DecimalSeparators );
