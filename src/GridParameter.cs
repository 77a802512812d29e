/*
 * Holds the column and row counts, cell steps and Z range of a regular grid for a property grid,
 * where every value sits in one grid-info category as read-only; constructor arguments follow
 * GetSurfaceParameter's by-reference outputs in order.
 */
using System.ComponentModel;

namespace RiverPortray
{
   public class GridParameter
    {
        public GridParameter() { }
        /// <summary>
        /// Copies the six values unchanged with no checks, so zero or negative counts and steps are
        /// stored as given.
        /// </summary>
        public GridParameter(int xNum, int yNum, double deltX, double deltY, double zMin, double zMax)
            : this()
        {
            XNum = xNum;
            YNum = yNum;
            DeltX = deltX;
            DeltY = deltY;
            ZMin = zMin;
            ZMax = zMax;
        }
        /// <summary>
        /// XNum is labelled as the column count and YNum as the row count.
        /// </summary>
        [CategoryAttribute("网格信息"), System.ComponentModel.DisplayName("列数"), System.ComponentModel.ReadOnly(true)]
        public int XNum { set; get; }
        [CategoryAttribute("网格信息"), System.ComponentModel.DisplayName("行数"), System.ComponentModel.ReadOnly(true)]
        public int YNum { set; get; }
        [CategoryAttribute("网格信息"), System.ComponentModel.DisplayName("X步长"), System.ComponentModel.ReadOnly(true)]
        public double DeltX { set; get; }
        [CategoryAttribute("网格信息"), System.ComponentModel.DisplayName("Y步长"), System.ComponentModel.ReadOnly(true)]
        public double DeltY { set; get; }
        [CategoryAttribute("网格信息"), System.ComponentModel.DisplayName("Z最小"), System.ComponentModel.ReadOnly(true)]
        public double ZMin { set; get; }
        [CategoryAttribute("网格信息"), System.ComponentModel.DisplayName("Z最大"), System.ComponentModel.ReadOnly(true)]
        public double ZMax { set; get; }
    }
}
