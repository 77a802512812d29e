/*
 * Exercises the native outline detector through its P/Invoke class. One test checks that every
 * entry point binds. Others load a grid from a Surfer ASCII file or from a pinned array and check
 * the grid values reported back, round-trip the facies settings, and trace a small grid through
 * CreateLines to exact outline coordinates. Two helpers read the surface parameters and pin an
 * array for LoadGrid.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Xunit;

namespace RiverPortray.Tests
{
    // The native side holds one loaded grid, so these tests stay in one class and run one after another.
    public class OutlineDetectorTests
    {
        static GridParameter SurfaceParameter()
        {
            int xNum = 0, yNum = 0;
            double deltaX = 0, deltaY = 0, zMin = 0, zMax = 0;
            // Asserting the bool result makes a failed read fail the calling test instead of
            // returning zeros.
            Assert.True(OutlineDetector.GetSurfaceParameter(ref xNum, ref yNum, ref deltaX, ref deltaY, ref zMin, ref zMax));
            return new GridParameter(xNum, yNum, deltaX, deltaY, zMin, zMax);
        }

        static void LoadGrid(double[] values, int numx, int numy, double x0, double y0, double dx, double dy, double zMin, double zMax)
        {
            // Pinning stops the garbage collector from moving the array while its address is
            // passed to native code as a 64-bit integer. The finally block frees the pin even when
            // the assertion throws.
            var handle = GCHandle.Alloc(values, GCHandleType.Pinned);
            try { Assert.True(OutlineDetector.LoadGrid(numx, numy, x0, y0, dx, dy, handle.AddrOfPinnedObject().ToInt64(), zMin, zMax)); }
            finally { handle.Free(); }
        }

        [Fact]
        public void EveryEntryPointIsFoundAndTheWindowCallsRun()
        {
            // PrelinkAll binds every DllImport method of the class up front, so a missing entry
            // point fails here rather than at its first call. The window calls after it only have
            // to return without throwing.
            Marshal.PrelinkAll(typeof(OutlineDetector));
            OutlineDetector.InitializeQtApplication();
            OutlineDetector.EmbedQtWidget(new IntPtr(0x1a2b));
            OutlineDetector.ResizeQtWidget(640, 480);
            OutlineDetector.ViewBlackWhite();
            OutlineDetector.ViewColorful();
            OutlineDetector.showDialog(IntPtr.Zero);
            OutlineDetector.ShutdownQtApplication();
        }

        [Fact]
        public void LoadGridFileReadsASurferAsciiGrid()
        {
            string path = Path.GetTempFileName();
            // The header gives the DSAA tag, then columns and rows, the X range, the Y range and
            // the Z range, followed by rows of values. Four columns over X 0..30 give a step of 30
            // / 3 = 10, and three rows over Y 100..140 give 40 / 2 = 20.
            File.WriteAllText(path, "DSAA\n4 3\n0 30\n100 140\n1 12\n1 2 3 4\n5 6 7 8\n9 10 11 12\n");
            Assert.True(OutlineDetector.LoadGridFile(path));
            File.Delete(path);
            var grid = SurfaceParameter();
            Assert.Equal((4, 3, 10.0, 20.0, 1.0, 12.0), (grid.XNum, grid.YNum, grid.DeltX, grid.DeltY, grid.ZMin, grid.ZMax));
            double zMin = 0, zMax = 0;
            int dilateMax = 0;
            Assert.True(OutlineDetector.GetSurfaceZRange(ref zMin, ref zMax) && OutlineDetector.GetDilateMax(ref dilateMax));
            Assert.Equal((1.0, 12.0, 3), (zMin, zMax, dilateMax));
            // After a load, the facies Z limits are expected to equal the grid's Z range of 1..12.
            Assert.Equal((1.0, 12.0), (OutlineDetector.GetFaciesZMin(), OutlineDetector.GetFaciesZMax()));
            // The file was deleted above, so this load must fail.
            Assert.False(OutlineDetector.LoadGridFile(path));
            // A 2 by 2 grid needs four values but only three are given, so this load must fail
            // too.
            File.WriteAllText(path, "DSAA\n2 2\n0 1\n0 1\n0 1\n1 2 3\n");
            Assert.False(OutlineDetector.LoadGridFile(path));
            File.Delete(path);
            // Neither failed load may replace the 4-column grid loaded earlier.
            Assert.Equal(4, SurfaceParameter().XNum);
        }

        [Fact]
        public void LoadGridCopiesPinnedValues()
        {
            // Three columns by two rows, origin (5, 7), steps 2 and 4, Z range 0..9.
            LoadGrid(new double[] { 1, 2, 3, 4, 5, 6 }, 3, 2, 5, 7, 2, 4, 0, 9);
            var grid = SurfaceParameter();
            Assert.Equal((3, 2, 2.0, 4.0, 0.0, 9.0), (grid.XNum, grid.YNum, grid.DeltX, grid.DeltY, grid.ZMin, grid.ZMax));
        }

        [Fact]
        public void FaciesSettersStoreWhatGettersReturn()
        {
            var facies = new FaciesParameter(2.5, 7.5, 3, 150, 2);
            OutlineDetector.SetFaciesZMin(facies.ZMin);
            OutlineDetector.SetFaciesZMax(facies.ZMax);
            OutlineDetector.SetDilate(facies.Dilate);
            OutlineDetector.SetFaciesAreaMin(facies.AreaMin);
            OutlineDetector.SetFaciesSmoothTimes(facies.SmoothTimes);
            Assert.Equal((2.5, 7.5, 3, 150.0, 2), (OutlineDetector.GetFaciesZMin(), OutlineDetector.GetFaciesZMax(),
                OutlineDetector.GetDilate(), OutlineDetector.GetFaciesAreaMin(), OutlineDetector.GetFaciesSmoothTimes()));
        }

        [Fact]
        public void CreateLinesOutlinesTheSelectedBlockInGridCoordinates()
        {
            // A 6 by 5 grid with a block of 5s at columns 1 to 3, rows 2 to 3.
            var values = new double[30];
            // Values are stored row by row, so a cell's index is row * 6 + column.
            foreach (int row in new[] { 2, 3 })
                for (int column = 1; column <= 3; column++) values[row * 6 + column] = 5;
            // Origin (100, 200) with steps 10 and 20 maps column c to x = 100 + 10c and row r to y
            // = 200 + 20r.
            LoadGrid(values, 6, 5, 100, 200, 10, 20, 0, 5);
            OutlineDetector.SetFaciesZMin(4);
            OutlineDetector.SetFaciesZMax(6);
            OutlineDetector.SetDilate(0);
            OutlineDetector.SetFaciesSmoothTimes(0);
            OutlineDetector.SetFaciesAreaMin(400);
            OutlineDetector.CreateLines();

            IntPtr text = OutlineDetector.GetContourData();
            // Columns 1 and 3 give x 110 and 130, and rows 2 and 3 give y 240 and 260. The outline
            // spans 20 by 20, an area of 400, which meets the minimum of 400.
            Assert.Equal("110,240 110,260 130,260 130,240\n", Marshal.PtrToStringUTF8(text));
            OutlineDetector.DeletePointerArray(text);
            IntPtr data = OutlineDetector.GetContourDataPtr();
            var numbers = new double[10];
            Marshal.Copy(data, numbers, 0, 10);
            // The array form holds the same eight coordinates, preceded by 1 and 4, matching one
            // outline of four points.
            Assert.Equal(new double[] { 1, 4, 110, 240, 110, 260, 130, 260, 130, 240 }, numbers);
            OutlineDetector.DeletePointerArray(data);

            // Dilating by one cell widens the block to columns 0 to 4 and rows 1 to 4, so x runs
            // 100..140 and y runs 220..280.
            OutlineDetector.SetDilate(1);
            OutlineDetector.CreateLines();
            text = OutlineDetector.GetContourData();
            Assert.Equal("100,220 100,280 140,280 140,220\n", Marshal.PtrToStringUTF8(text));
            OutlineDetector.DeletePointerArray(text);

            OutlineDetector.SetDilate(0);
            // A minimum of 401, just above the block's area of 400, leaves no outline and so an
            // empty string.
            OutlineDetector.SetFaciesAreaMin(401);
            OutlineDetector.CreateLines();
            text = OutlineDetector.GetContourData();
            Assert.Equal("", Marshal.PtrToStringUTF8(text));
            OutlineDetector.DeletePointerArray(text);
        }
    }
}
