/*
 * Runs the outline detection once from the command line: it starts the native Qt application,
 * loads the grid file named by the first argument, prints the grid's counts, steps and Z range,
 * passes the other five arguments to the native facies settings, builds the outlines and writes
 * their text to the console before shutting down.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;

namespace RiverPortray.Example
{
    /// <summary>
    /// Outlines the facies of a grid file: Example GRIDFILE ZMIN ZMAX DILATE AREAMIN SMOOTHTIMES
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            var culture = CultureInfo.InvariantCulture;
            OutlineDetector.InitializeQtApplication();
            // A failed load shuts the Qt application down before returning exit code 1.
            if (!OutlineDetector.LoadGridFile(args[0]))
            {
                Console.WriteLine("The grid file could not be loaded: " + args[0]);
                OutlineDetector.ShutdownQtApplication();
                return 1;
            }

            int xNum = 0, yNum = 0;
            double deltX = 0, deltY = 0, zMin = 0, zMax = 0;
            OutlineDetector.GetSurfaceParameter(ref xNum, ref yNum, ref deltX, ref deltY, ref zMin, ref zMax);
            var grid = new GridParameter(xNum, yNum, deltX, deltY, zMin, zMax);
            // Each GridParameter property is printed as "Name = value". The invariant culture
            // keeps a decimal point whatever the machine's locale.
            foreach (var property in typeof(GridParameter).GetProperties())
                Console.WriteLine(property.Name + " = " + Convert.ToString(property.GetValue(grid), culture));

            // Arguments 1 to 5 are, in order, ZMIN, ZMAX, DILATE, AREAMIN and SMOOTHTIMES. The
            // decimals are parsed with the invariant culture, so "2.5" always reads as two and a
            // half.
            var facies = new FaciesParameter(double.Parse(args[1], culture), double.Parse(args[2], culture),
                int.Parse(args[3]), double.Parse(args[4], culture), int.Parse(args[5]));
            OutlineDetector.SetFaciesZMin(facies.ZMin);
            OutlineDetector.SetFaciesZMax(facies.ZMax);
            OutlineDetector.SetDilate(facies.Dilate);
            OutlineDetector.SetFaciesAreaMin(facies.AreaMin);
            OutlineDetector.SetFaciesSmoothTimes(facies.SmoothTimes);

            OutlineDetector.CreateLines();
            // The native text is copied into a managed string first and only then passed to
            // DeletePointerArray. The pointer must not be read after that call.
            IntPtr text = OutlineDetector.GetContourData();
            Console.Write(Marshal.PtrToStringUTF8(text));
            OutlineDetector.DeletePointerArray(text);
            OutlineDetector.ShutdownQtApplication();
            return 0;
        }
    }
}
