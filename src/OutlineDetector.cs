/*
 * Declares entry points of a native facies outline library as static methods using the C calling
 * convention, with no managed logic of their own. They cover hosting its Qt interface in a dialog
 * or embedded window, loading a grid from a file or memory, switching views, creating lines,
 * reading contour data, and getting or setting outline settings. The void setters return nothing,
 * so settings between calls are held inside the library.
 */
using System;
using System.Runtime.InteropServices;

namespace RiverPortray
{
    public class OutlineDetector
    {
        /// <summary>
        /// The library is resolved by this file name on the first call through the normal DLL
        /// search, so a missing file raises DllNotFoundException only then.
        /// </summary>
        private const string FACIES_LIB = "FaciesOutlineLib.dll";

        /// <summary>
        /// 外部显示对话框时调用方法
        /// </summary>
        [DllImport(FACIES_LIB, EntryPoint = "showDialog", CallingConvention = CallingConvention.Cdecl)]
        public static extern void showDialog(IntPtr parentHandle);

        /// <summary>
        /// 窗体嵌入时调用方法
        /// </summary>
        [DllImport(FACIES_LIB, EntryPoint = "EmbedQtWidget", CallingConvention = CallingConvention.Cdecl)]
        public static extern void EmbedQtWidget(IntPtr parentHandle);
        [DllImport(FACIES_LIB, EntryPoint = "InitializeQtApplication", CallingConvention = CallingConvention.Cdecl)]
        public static extern void InitializeQtApplication();
        /// <summary>
        /// Only width and height are passed, with no handle, so the call cannot name which widget
        /// it resizes.
        /// </summary>
        [DllImport(FACIES_LIB, EntryPoint = "ResizeQtWidget", CallingConvention = CallingConvention.Cdecl)]
        public static extern void ResizeQtWidget(int width, int height);
        [DllImport(FACIES_LIB, EntryPoint = "ShutdownQtApplication", CallingConvention = CallingConvention.Cdecl)]
        public static extern void ShutdownQtApplication();

        /// <summary>
        /// The path is marshalled as an ANSI string by default and the bool from a 4-byte Win32
        /// BOOL, so characters outside the system code page may not survive.
        /// </summary>
        [DllImport(FACIES_LIB, EntryPoint = "LoadGridFile", CallingConvention = CallingConvention.Cdecl)]
        public static extern bool LoadGridFile(string gridFile);
        /// <summary>
        /// The grid values go as a raw address in a 64-bit integer, so the marshaller neither
        /// copies nor pins anything, and the caller must keep that buffer fixed and alive for the
        /// call.
        /// </summary>
        [DllImport(FACIES_LIB, EntryPoint = "LoadGrid", CallingConvention = CallingConvention.Cdecl)]
        public static extern bool LoadGrid(int numx, int numy,
            double x0,double y0,double dx,double dy,Int64 values
            ,double zMin,double zMax);

       
        [DllImport(FACIES_LIB, EntryPoint = "ViewBlackWhite", CallingConvention = CallingConvention.Cdecl)]
        public static extern void ViewBlackWhite();
        [DllImport(FACIES_LIB, EntryPoint = "ViewColorful", CallingConvention = CallingConvention.Cdecl)]
        public static extern void ViewColorful();
        [DllImport(FACIES_LIB, EntryPoint = "CreateLines", CallingConvention = CallingConvention.Cdecl)]
        public static extern void CreateLines();
        /// <summary>
        /// Both getters return a native pointer; no ownership rule is stated, only DeletePointerArray
        /// as a release call.
        /// </summary>
        [DllImport(FACIES_LIB, EntryPoint = "GetContourData", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr GetContourData();
        [DllImport(FACIES_LIB, EntryPoint = "GetContourDataPtr", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr GetContourDataPtr();
        [DllImport(FACIES_LIB, EntryPoint = "DeletePointerArray", CallingConvention = CallingConvention.Cdecl)]
        public static extern void DeletePointerArray(IntPtr message);
        /// <summary>
        /// Results come back through the by-reference arguments rather than the return value;
        /// GetDilateMax and GetSurfaceParameter use the same pattern.
        /// </summary>
        [DllImport(FACIES_LIB, EntryPoint = "GetSurfaceZRange", CallingConvention = CallingConvention.Cdecl)]
        public static extern bool GetSurfaceZRange(ref double zMin,ref double zMax);
        [DllImport(FACIES_LIB, EntryPoint = "GetDilateMax", CallingConvention = CallingConvention.Cdecl)]
        public static extern bool GetDilateMax(ref int diLateMax);
        /// <summary>
        /// Each Get/Set pair reads or writes one outline setting inside the library, with no range
        /// check on this side.
        /// </summary>
        [DllImport(FACIES_LIB, EntryPoint = "GetFaciesZMin", CallingConvention = CallingConvention.Cdecl)]
        public static extern double GetFaciesZMin();
        [DllImport(FACIES_LIB, EntryPoint = "SetFaciesZMin", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetFaciesZMin(double zValue);
        [DllImport(FACIES_LIB, EntryPoint = "GetFaciesZMax", CallingConvention = CallingConvention.Cdecl)]
        public static extern double GetFaciesZMax();
        [DllImport(FACIES_LIB, EntryPoint = "SetFaciesZMax", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetFaciesZMax(double zValue);
        [DllImport(FACIES_LIB, EntryPoint = "GetDilate", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetDilate();
        [DllImport(FACIES_LIB, EntryPoint = "SetDilate", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetDilate(int dilate);
        [DllImport(FACIES_LIB, EntryPoint = "GetFaciesAreaMin", CallingConvention = CallingConvention.Cdecl)]
        public static extern double GetFaciesAreaMin();
        [DllImport(FACIES_LIB, EntryPoint = "SetFaciesAreaMin", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetFaciesAreaMin(double area);
        [DllImport(FACIES_LIB, EntryPoint = "GetFaciesSmoothTimes", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetFaciesSmoothTimes();
        [DllImport(FACIES_LIB, EntryPoint = "SetFaciesSmoothTimes", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetFaciesSmoothTimes(int times);    
        /// <summary>
        /// Fills six by-reference values in the same order as the GridParameter constructor, so
        /// they can be passed straight to it.
        /// </summary>
        [DllImport(FACIES_LIB, EntryPoint = "GetSurfaceParameter", CallingConvention = CallingConvention.Cdecl)]
        public static extern bool GetSurfaceParameter(ref int xNum,ref int yNum,ref double deltaX,ref double deltaY,ref double zMin, ref double zMax);
    }
}
