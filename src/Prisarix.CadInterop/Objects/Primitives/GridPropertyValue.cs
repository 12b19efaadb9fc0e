/*
 * Bundles the settings of a table grid line: a GridProperty mask, line style, line weight, line
 * type ObjectId, colour, visibility and double-line spacing.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives
{
    [PublicAPI]
    public struct GridPropertyValue
    {
        /// <summary>
        /// All seven values are stored as given; nothing here ties PropMask to which of the other
        /// fields hold meaningful values.
        /// </summary>
        public GridPropertyValue(
            GridProperty propMask, 
            GridLineStyle lineStyle, 
            LineWeight lineWeight, 
            ObjectId lineType, 
            Color color, 
            Visibility visibility, 
            double doubleLineSpacing)
        {
            PropMask = propMask;
            LineStyle = lineStyle;
            LineWeight = lineWeight;
            LineType = lineType;
            Color = color;
            Visibility = visibility;
            DoubleLineSpacing = doubleLineSpacing;
        }

        public GridProperty PropMask { get;  }
        
        public GridLineStyle LineStyle { get;  }
        
        public LineWeight LineWeight { get; }
        
        public ObjectId LineType { get; }
        
        public Color Color { get; }
        
        public Visibility Visibility { get; }
        
        public double DoubleLineSpacing { get; }
    }
}
