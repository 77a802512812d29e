/*
 * Holds five calculation settings as plain settable properties: a Z range, a dilation count, a
 * minimum area and a smoothing count. The System.ComponentModel attributes give each property a
 * display name and one shared category, which property-grid style editors read.
 */
using System.ComponentModel;

namespace RiverPortray
{
    public  class FaciesParameter
    {
        /// <summary>
        /// The parameterless constructor leaves every property at its default of zero, so an editor
        /// can create an instance before values are set.
        /// </summary>
        public FaciesParameter()
        {

        }

        /// <summary>
        /// Chains to the empty constructor, then copies each argument unchanged. No range check is
        /// made, so a ZMin greater than ZMax is stored as given.
        /// </summary>
        public FaciesParameter(double zMin,double zMax,int dilate,double areaMin,int smoothTimes):this()
        {
            ZMin = zMin;
            ZMax = zMax;
            Dilate = dilate;
            AreaMin = areaMin;
            SmoothTimes = smoothTimes;
        }
        /// <summary>
        /// Z值下限
        /// </summary>
        [Category("\t\t计算参数")]
        [DisplayName("Z值下限")]
        public double ZMin { get; set; }
        /// <summary>
        /// Z值上限
        /// </summary>
        [Category("\t\t计算参数")]
        [DisplayName("Z值上限")]
        public double ZMax { get; set; }
        /// <summary>
        /// 膨胀系数
        /// </summary>
        [Category("\t\t计算参数")]
        [DisplayName("膨胀系数")]
        public int Dilate { get; set; }
        /// <summary>
        /// 最小面积
        /// </summary>
        [Category("\t\t计算参数")]
        [DisplayName("最小面积")]
        public double AreaMin { get; set; }
        /// <summary>
        /// 平滑次数
        /// </summary>
        [Category("\t\t计算参数")]
        [DisplayName("平滑次数")]
        public int SmoothTimes { get; set; }
    }
}
