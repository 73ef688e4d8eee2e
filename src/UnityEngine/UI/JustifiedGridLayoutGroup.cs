/*
 * Lays out children like GridLayoutGroup, except that an incomplete final row, or final column
 * when filling vertically, is aligned on its own. The horizontal pass only anchors and sizes
 * children. The vertical pass counts cells and places complete lines with the whole grid's start
 * offset. It places the partial line with an offset computed from that line's own extent, so
 * childAlignment can center it.
 */
using UnityEngine;

namespace UnityEngine.UI
{
    public class JustifiedGridLayoutGroup:GridLayoutGroup
    {
        protected JustifiedGridLayoutGroup()
        {
            // only works with cell size
        }

        public override void SetLayoutHorizontal()
        {
            SetCellsAlongAxis(0);
        }

        public override void SetLayoutVertical()
        {
            SetCellsAlongAxis(1);
        }

        private void SetCellsAlongAxis(int axis)
        {
            // Axis 0 only anchors and sizes children; positions on both axes are set in the axis 1
            // pass.
            if (axis == 0)
            {
                // Only set the sizes
                for (int i = 0; i < rectChildren.Count; i++)
                {
                    RectTransform rect = rectChildren[i];
                    
                    m_Tracker.Add(this, rect,
                         DrivenTransformProperties.Anchors |
                         DrivenTransformProperties.AnchoredPosition |
                         DrivenTransformProperties.SizeDelta);

                    rect.anchorMin = Vector2.up;
                    rect.anchorMax = Vector2.up;
                    rect.sizeDelta = cellSize;
                }

                return;
            }

            float width = rectTransform.rect.size.x;
            float height = rectTransform.rect.size.y;

            int cellCountX = 1;
            int cellCountY = 1;
            if (m_Constraint == Constraint.FixedColumnCount)
            {
                cellCountX = m_ConstraintCount;

                // The -0.001 stops an exact multiple from rounding up: 6 children in 3 columns
                // give ceil(2 - 0.001) = 2 rows.
                cellCountY = Mathf.CeilToInt(rectChildren.Count / (float)cellCountX - 0.001f);
            }
            else if (m_Constraint == Constraint.FixedRowCount)
            {
                cellCountY = m_ConstraintCount;

                cellCountX = Mathf.CeilToInt(rectChildren.Count / (float)cellCountY - 0.001f);
            }
            else
            {
                // A non-positive step would divide by zero or go negative, so the axis is treated
                // as unbounded.
                if (cellSize.x + spacing.x <= 0)
                    cellCountX = int.MaxValue;
                else
                    cellCountX = Mathf.Max(1, Mathf.FloorToInt((width - padding.horizontal + spacing.x + 0.001f) / (cellSize.x + spacing.x)));

                if (cellSize.y + spacing.y <= 0)
                    cellCountY = int.MaxValue;
                else
                    cellCountY = Mathf.Max(1, Mathf.FloorToInt((height - padding.vertical + spacing.y + 0.001f) / (cellSize.y + spacing.y)));
            }

            // UpperLeft 0, UpperRight 1, LowerLeft 2 and LowerRight 3 give cornerX 1 for right
            // starts and cornerY 1 for bottom starts.
            int cornerX = (int)startCorner % 2;
            int cornerY = (int)startCorner / 2;

            int cellsPerMainAxis, actualCellCountX, actualCellCountY;
            Vector2 requiredSpaceWithoutPadding;
            Vector2 justifiedStartOffset;
            if (startAxis == Axis.Horizontal)
            {
                cellsPerMainAxis = cellCountX;
                actualCellCountX = Mathf.Clamp(cellCountX, 1, rectChildren.Count);
                actualCellCountY = Mathf.Clamp(cellCountY, 1, Mathf.CeilToInt(rectChildren.Count / (float)cellsPerMainAxis));

                // This is the width of the partial last row only: 7 children in 3 columns leave 7
                // % 3 = 1 cell. The height is the full grid height, so only x is justified.
                requiredSpaceWithoutPadding = new Vector2(
                    rectChildren.Count % cellsPerMainAxis * cellSize.x + (rectChildren.Count % cellsPerMainAxis - 1) * spacing.x,
                    actualCellCountY * cellSize.y + (actualCellCountY - 1) * spacing.y);

                justifiedStartOffset = new Vector2(this.GetStartOffset(0, requiredSpaceWithoutPadding.x), this.GetStartOffset(1, requiredSpaceWithoutPadding.y));
            }
            else
            {
                // For column-first filling, the incomplete last column gets its own height
                // instead.
                cellsPerMainAxis = cellCountY;
                actualCellCountY = Mathf.Clamp(cellCountY, 1, rectChildren.Count);
                actualCellCountX = Mathf.Clamp(cellCountX, 1, Mathf.CeilToInt(rectChildren.Count / (float)cellsPerMainAxis));

                requiredSpaceWithoutPadding = new Vector2(
                    actualCellCountX * cellSize.x + (actualCellCountX - 1) * spacing.x,
                    rectChildren.Count % cellsPerMainAxis * cellSize.y + ( rectChildren.Count % cellsPerMainAxis - 1 ) * spacing.y );
                
                justifiedStartOffset = new Vector2(this.GetStartOffset(0, requiredSpaceWithoutPadding.x), this.GetStartOffset(1, requiredSpaceWithoutPadding.y));
            }

            Vector2 requiredSpace = new Vector2(
                actualCellCountX * cellSize.x + (actualCellCountX - 1) * spacing.x,
                actualCellCountY * cellSize.y + (actualCellCountY - 1) * spacing.y
            );
            Vector2 startOffsetWithoutJustification = new Vector2(this.GetStartOffset(0, requiredSpace.x), this.GetStartOffset(1, requiredSpace.y));

            for (int i = 0; i < rectChildren.Count; i++)
            {
                int positionX;
                int positionY;
                if (startAxis == Axis.Horizontal)
                {
                    positionX = i % cellsPerMainAxis;
                    positionY = i / cellsPerMainAxis;
                }
                else
                {
                    positionX = i / cellsPerMainAxis;
                    positionY = i % cellsPerMainAxis;
                }

                // The last `rows` children form the partial line; with 7 children and 3 per line,
                // only index 6 does. When rows is 0, no child counts, so the offset computed from
                // the negative width is never used.
                int rows = rectChildren.Count % cellsPerMainAxis;
                bool isLastRow = (rectChildren.Count - i) <= rows;

                // Indices are mirrored when the grid starts from the right or the bottom; along the
                // main axis the last partial line mirrors within its own children, as its justified
                // offset covers only them.
                if (cornerX == 1)
                    positionX = (isLastRow && startAxis == Axis.Horizontal ? rows : actualCellCountX) - 1 - positionX;
                if (cornerY == 1)
                    positionY = (isLastRow && startAxis != Axis.Horizontal ? rows : actualCellCountY) - 1 - positionY;
                // A lone line already fits through the clamped counts, so only a partial line
                // after full ones is justified.
                if(rectChildren.Count <= cellsPerMainAxis || !isLastRow){
                    SetChildAlongAxis(rectChildren[i], 0, startOffsetWithoutJustification.x + (cellSize[0] + spacing[0]) * positionX, cellSize[0]);
                    SetChildAlongAxis(rectChildren[i], 1, startOffsetWithoutJustification.y + (cellSize[1] + spacing[1]) * positionY, cellSize[1]);
                }else{
                    // With middle-center alignment, child 6 in the 7-child example sits centered
                    // beneath the row above rather than in the first column.
                    SetChildAlongAxis(rectChildren[i], 0, justifiedStartOffset.x + (cellSize[0] + spacing[0]) * positionX, cellSize[0]);
                    SetChildAlongAxis(rectChildren[i], 1, justifiedStartOffset.y + (cellSize[1] + spacing[1]) * positionY, cellSize[1]);
                }
                
            }
            
        }
    }
}
