/*
 * Declares a multiline style: name, description, cap and miter flags, fill, start and end angles,
 * and an indexed list of line elements. Each element holds an offset, a color and a linetype
 * ObjectId, and NumElements is read-only beside them. Set copies from another style and checks
 * references by default.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.MLine;

[PublicAPI]
public interface IDbMLineStyle : ICadDbObject
{
    [NotNull]
    string Description { get; set; }
    [NotNull]
    string Name { get; set; }
    bool ShowMiters { get; set; }
    bool StartSquareCap { get; set; }
    bool StartRoundCap { get; set; }
    bool StartInnerArcs { get; set; }
    bool EndSquareCap { get; set; }
    bool EndRoundCap { get; set; }
    bool EndInnerArcs { get; set; }
    Color FillColor { get; set; }
    bool Filled { get; set; }
    double StartAngle { get; set; }
    double EndAngle { get; set; }
    int NumElements { get; }

    void InitMLineStyle();
    void Set([NotNull] IDbMLineStyle source, bool checkIfReferenced = true);
    /// <summary>
    /// Returns an int and, like Set, defaults checkIfReferenced to true.
    /// </summary>
    int AddElement(double offset, Color color, ObjectId lineTypeId, bool checkIfReferenced = true);
    void RemoveElementAt(int elem);
    void SetElement(int elem, double offset, Color color, ObjectId lineTypeId);
    /// <summary>
    /// Reads back through out parameters the same three values that SetElement writes.
    /// </summary>
    void GetElementAt(int elem, out double offset, out Color color, out ObjectId lineTypeId);
}
