/*
 * An immutable parametric-modeling variable with an id, name, description, expression text and
 * numeric value. The constructor checks the three strings.
 */
using System;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.ParametricModeling;

/// <summary>
/// Ограничения параметрического моделирования..
/// </summary>
[PublicAPI]
public sealed class Variable
{
    public Variable(Guid variableId, [NotNull] string name, [NotNull] string description, [NotNull] string expression, double value)
    {
        Guard.ThrowIf.Argument.IsNull(name);
        Guard.ThrowIf.Argument.IsNull(description);
        Guard.ThrowIf.Argument.IsNull(expression);
        VariableId = variableId;
        Name = name;
        Description = description;
        Expression = expression;
        // Value and Expression are stored as passed and are not checked against each other.
        // Because nothing here can be changed, an instance keeps its values after the expression
        // is altered elsewhere.
        Value = value;
    }

    public Guid VariableId { get; }
    [NotNull]
    public string Name { get; }
    [NotNull]
    public string Description { get; }
    [NotNull]
    public string Expression { get; }
    public double Value { get; }
}
