using Prisarix.CadInterop.Objects.Primitives.MText;

namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// <para>Represents the definition of an attribute withing a block</para>
    /// </summary>
    [PublicAPI]
    public interface IDbAttribute : IDbText
    {
        /// <summary>
        /// Gets or sets the tag of the attribute.
        /// </summary>
        [NotNull]
        string Tag { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether is invisible.
        /// </summary>
        bool IsInvisible { get; set; }

        /// <summary>
        /// <para>Simply returns state of constant bit. The constant bit is used only in definitions.
        /// When the user creates a new non-const attribute definition,
        /// he can predefine the value and make it constant, so the user will not be asked for the value of this attribute when a block is inserted. In such a case, the block will always get its attribute with constant value.
        /// If a new const definition is created, the user cannot predefine it, because it is considered to be constant.</para>
        /// <para>We have no API function that can set this bit. Now consider the drawbase databases supplied with AutoCAD 2004.
        /// All attribute definitions are const in some blocks, like TBL110X8, some blocks have some attrs const and the others not, like A$C1C1034ED. And some blocks have no const attribute definitions at all, like A$C1C107E59.
        /// We suspect that a block can be created in AutoCAD only without const attributes, but they may appear in drawings created by third-party developers while blocks are copied and pasted between drawings. </para>
        /// </summary>
        bool IsConstant { get; }

        /// <summary>
        /// Simply returns state of verifiable bit.
        /// From AutoCAD’s point of view, this bit does not mean anything.
        /// But AVE 2.0 checks each attribute whether it is verifiable, and if it is, the value of the attribute is considered invalid if it does not appear in ALL.EXC along with one of the prototypes for the respective block.
        /// 
        /// [https://www.opendwg.com/2005/02/attributes-in-autocad.html]
        /// </summary>
        bool IsVerifiable { get; }

        /// <summary>
        /// Simply returns state of preset bit.
        /// From AutoCAD’s point of view, this bit does not mean anything.
        /// <para>[https://www.opendwg.com/2005/02/attributes-in-autocad.html]</para>
        /// </summary>
        bool IsPreset { get; }

        /// <summary>
        /// <para>Gets or sets the field length.</para>
        /// <para>Sets the current field length, that is, how many cells of field the attribute contains.
        /// Fields are used to make the attributes more intelligent. For example, a sheet number attribute may contain several subfields:
        /// a plot number subfield and page number subfield. With fields, they can be separately edited.</para>
        /// </summary>
        short FieldLength { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the reading or writing program should lock the position of <see cref="IDbAttribute"/> if the attribute is contained in a MODELSPACE or PAPERSPACE block.
        /// </summary>
        bool LockPositionInBlock { get; set; }

        /// <summary>
        /// Returns true for an instance of MText attribute; otherwise returns false.
        /// </summary>
        bool IsMTextAttribute { get; }

        /// <summary>
        /// Gets or sets an instance of MText attribute if this entity is of this type; otherwise null.
        /// </summary>
        [NotNull]
        IDbMText MTextAttribute { get; set; }

        /// <summary>
        /// Return true if the this attribute is really locked; otherwise it returns false.
        /// </summary>
        bool IsReallyLocked { get; }

        /// <summary>
        /// Updates an insert attribute using the passed block Xform.
        /// </summary>
        /// <param name="blockXform">The transformation to use to update the attribute.</param>
        void SetAttributeFromBlock(CadMatrix3D blockXform);

        /// <summary>
        /// Updates an insert attribute.
        /// </summary>
        /// <param name="attributeDefinition">The attribute definition.</param>
        /// <param name="blockXform">The transformation to use to update the attribute.</param>
        void SetAttributeFromBlock(IDbAttributeDefinition attributeDefinition, CadMatrix3D blockXform);

        /// <summary>
        /// Converts this <see cref="IDbAttribute"/> into an instance of MText attribute if the supplied value is vtrue; otherwise it coverts the MText attribute into a simple text attribute.
        /// </summary>
        /// <param name="value"></param>
        void ConvertIntoMTextAttribute(bool value = true);

        /// <summary>
        /// Call this function to update the MText attribute if and only if it's in the drawing database (i.e. added using <see cref="IDbBlockTableRecordInternal.AppendDbEntity"/>); otherwise it does nothing.
        /// In other words, this function sets the position of the stationary MText corner for MText attributes. For non-MText attribute, it just calls SetAlignment method.
        /// </summary>
        void UpdateMTextAttribute();
    }

    /// <summary>
    /// This internal interface also declares nothing of its own. It pairs the public attribute
    /// contract with ICadDbObjectInternal, and UsedImplicitly with WithMembers keeps JetBrains
    /// analysis from reporting its members as unused. The attribute changes nothing at run time.
    /// IsConstant, IsVerifiable and IsPreset are read-only on the attribute, while
    /// IDbAttributeDefinition exposes setters for all three. Through these interfaces, those bits
    /// can therefore only be written on a definition, never on an inserted attribute. Unlike the
    /// definition, the attribute's MTextAttribute property has a setter, so the MText content can
    /// be assigned directly as well as produced by ConvertIntoMTextAttribute.
    /// </summary>
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    internal interface IDbAttributeInternal : IDbAttribute, ICadDbObjectInternal
    {
    }
}
