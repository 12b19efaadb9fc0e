using Prisarix.CadInterop.Objects.Primitives.MText;

namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// <para>This interface represents the attribute definition object in AutoCAD database.</para>
    /// <para>The definition (or more precisely, behavior) of a simple attribute is given by flags.
    /// Attribute flags modify the behavior of attributes, and, thereby, also the behavior of the block.
    /// Several attributes may be associated with a block. Each attribute may have several flags.
    /// Flags are combined into a bit code.
    /// </para>
    /// </summary>
    [PublicAPI]
    public interface IDbAttributeDefinition : IDbText
    {
        /// <summary>
        /// The prompt for the attribute in the block definition.
        /// </summary>
        [NotNull]
        string Prompt { get; set; }

        /// <summary>
        /// Gets or sets the tag of the attribute definition.
        /// </summary>
        [NotNull]
        string Tag { get; set; }

        /// <summary>
        /// Whether or not this attribute definition is invisible.
        /// </summary>
        bool IsInvisible { get; set; }

        /// <summary>
        /// <para>Simply returns state of constant bit. The constant bit is used only in definitions.
        /// When the user creates a new non-const attribute definition,
        /// he can predefine the value and make it constant, so the user will not be asked for the value of this attribute when a block is inserted.
        /// In such a case, the block will always get its attribute with constant value.
        /// If a new const definition is created, the user cannot predefine it, because it is considered to be constant.</para>
        /// <para>We have no API function that can set this bit.
        /// Now consider the drawbase databases supplied with AutoCAD 2004.
        /// All attribute definitions are const in some blocks, like TBL110X8,
        /// some blocks have some attrs const and the others not, like A$C1C1034ED.
        /// And some blocks have no const attribute definitions at all, like A$C1C107E59.
        /// We suspect that a block can be created in AutoCAD only without const attributes,
        /// but they may appear in drawings created by third-party developers while
        /// blocks are copied and pasted between drawings.</para>
        /// </summary>
        bool IsConstant { get; set; }

        /// <summary>
        /// <para>From AutoCAD’s point of view, this bit does not mean anything.
        /// But AVE 2.0 checks each attribute whether it is verifiable,
        /// and if it is, the value of the attribute is considered invalid if
        /// it does not appear in ALL.EXC along with one of the prototypes for the
        /// respective block.</para>
        /// </summary>
        bool IsVerifiable { get; set; }

        /// <summary>
        /// From AutoCAD’s point of view, this bit does not mean anything.
        /// </summary>
        bool IsPreset { get; set; }

        /// <summary>
        /// <para>Get or sets the field length. Fields are substructures introduced for making the attributes more intelligent.
        /// For example, a sheet number attribute may contain several subfields: a plot number subfield and page number subfield.
        /// With fields, they can be separately edited.
        /// Now fields are not used at all.</para>
        /// </summary>
        short FieldLength { get; set; }

        /// <summary>
        /// Whether or not the position of the attribute is locked relative to the block's origin.
        /// </summary>
        bool LockPositionInBlock { get; set; }

        /// <summary>
        /// Returns true for an instance of MText attribute definition; otherwise returns false.
        /// </summary>
        bool IsMTextAttributeDefinition { get; }

        /// <summary>
        /// Gets an instance of MText attribute definition if this entity is of this type; otherwise null.
        /// </summary>
        [NotNull]
        IDbMText MTextAttribute { get; }

        /// <summary>
        /// Sets this attribute definition as MText AttributeDefinition.
        /// </summary>
        /// <param name="mText"></param>
        void SetMTextAttributeDefinition([NotNull] IDbMText mText);

        /// <summary>
        /// Converts this <see cref="IDbAttributeDefinition"/> into an instance of MText attribute if the supplied value is vtrue; otherwise it coverts the MText attribute into a simple text attribute.
        /// </summary>
        /// <param name="value"></param>
        void ConvertIntoMTextAttribute(bool value=true);

        /// <summary>
        /// Call this function to update the MText attribute <b>IF AND ONLY IF</b> it's in the drawing database (i.e. added using <see cref="IDbBlockTableRecordInternal.AppendDbEntity"/>); otherwise it does nothing.
        /// In other words, this function sets the position of the stationary MText corner for MText attributes. For non-MText attribute, it just calls <see cref="IDbText.AlignmentPoint"/> method.
        /// </summary>
        void UpdateMTextAttribute();
    }

    /// <summary>
    /// This internal interface adds no members. It combines the public definition contract with
    /// ICadDbObjectInternal, and UsedImplicitly with WithMembers stops JetBrains analysis from
    /// marking its members as unused, with no run-time effect. MTextAttribute is read-only here,
    /// unlike on IDbAttribute. A definition therefore becomes an MText definition only through
    /// SetMTextAttributeDefinition or ConvertIntoMTextAttribute. The IsConstant, IsVerifiable and
    /// IsPreset setters exist only on the definition, so code that needs those bits written has to
    /// go through this type.
    /// </summary>
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    internal interface IDbAttributeDefinitionInternal : IDbAttributeDefinition, ICadDbObjectInternal
    {
    }
}
