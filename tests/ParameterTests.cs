/*
 * Checks how FaciesParameter and GridParameter appear in a property grid. For each type, the
 * shared helper compares the number of described properties and then, for each named property, its
 * category, display label, read-only flag and value against expected arrays given in the same
 * order.
 */
using System.ComponentModel;
using Xunit;

namespace RiverPortray.Tests
{
    public class ParameterTests
    {
        // Reads each property as a PropertyGrid does and checks its category, label, read-only flag and value.
        static void AssertShown(object settings, string category, bool readOnly, string[] names, string[] labels, object[] values)
        {
            var properties = TypeDescriptor.GetProperties(settings);
            // Checking the count first makes an extra described property fail the test, not just a
            // missing one.
            Assert.Equal(names.Length, properties.Count);
            for (int i = 0; i < names.Length; i++)
            {
                var property = properties[names[i]];
                Assert.Equal((category, labels[i], readOnly, values[i]),
                    (property.Category, property.DisplayName, property.IsReadOnly, property.GetValue(settings)));
            }
        }

        [Fact]
        public void FaciesParameterShowsFiveEditableCalculationValues()
        {
            // The expected category begins with two tab characters and is compared exactly.
            AssertShown(new FaciesParameter(1.5, 9.5, 2, 30, 3), "\t\t计算参数", false,
                new[] { "ZMin", "ZMax", "Dilate", "AreaMin", "SmoothTimes" },
                new[] { "Z值下限", "Z值上限", "膨胀系数", "最小面积", "平滑次数" },
                new object[] { 1.5, 9.5, 2, 30.0, 3 });
        }

        [Fact]
        public void GridParameterShowsSixReadOnlyGridValues()
        {
            // Every grid value is expected to be read-only, unlike the facies values above.
            AssertShown(new GridParameter(8, 6, 10, 20, -5, 12.5), "网格信息", true,
                new[] { "XNum", "YNum", "DeltX", "DeltY", "ZMin", "ZMax" },
                new[] { "列数", "行数", "X步长", "Y步长", "Z最小", "Z最大" },
                new object[] { 8, 6, 10.0, 20.0, -5.0, 12.5 });
        }
    }
}
