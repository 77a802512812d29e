// Stand-in for the native facies outline library FaciesOutlineLib.dll, which is not in this
// repository. Its Qt tool window is not rebuilt: those entry points only write their call to stderr.
// Grid loading, the facies parameters and outline creation do the real work, the image steps by OpenCV.
#include <opencv2/imgproc.hpp>
#include <algorithm>
#include <cstdio>
#include <cstdlib>
#include <cstring>
#include <fstream>
#include <string>
#include <vector>

#define EXPORT extern "C" __attribute__((visibility("default")))

namespace
{
    struct Grid { int numx = 0, numy = 0; double x0 = 0, y0 = 0, dx = 0, dy = 0, zMin = 0, zMax = 0; std::vector<double> values; };

    Grid grid;
    double faciesZMin = 0, faciesZMax = 0, faciesAreaMin = 0;
    int faciesDilate = 0, faciesSmoothTimes = 0;
    std::vector<std::vector<cv::Point2d>> outlines;

    int SetGrid(const Grid& loaded)
    {
        grid = loaded;
        faciesZMin = grid.zMin;
        faciesZMax = grid.zMax;
        return 1;
    }

    void* CopyOut(const void* data, size_t bytes)
    {
        void* copy = malloc(bytes);
        memcpy(copy, data, bytes);
        return copy;
    }
}

EXPORT void InitializeQtApplication() { fprintf(stderr, "InitializeQtApplication()\n"); }
EXPORT void ShutdownQtApplication() { fprintf(stderr, "ShutdownQtApplication()\n"); }
EXPORT void showDialog(void* parentHandle) { fprintf(stderr, "showDialog(%p)\n", parentHandle); }
EXPORT void EmbedQtWidget(void* parentHandle) { fprintf(stderr, "EmbedQtWidget(%p)\n", parentHandle); }
EXPORT void ResizeQtWidget(int width, int height) { fprintf(stderr, "ResizeQtWidget(%d, %d)\n", width, height); }
EXPORT void ViewBlackWhite() { fprintf(stderr, "ViewBlackWhite()\n"); }
EXPORT void ViewColorful() { fprintf(stderr, "ViewColorful()\n"); }

// Surfer ASCII grid: DSAA, nx ny, xmin xmax, ymin ymax, zmin zmax, then the values by rows from ymin upwards.
EXPORT int LoadGridFile(const char* gridFile)
{
    std::ifstream in(gridFile);
    std::string tag;
    Grid loaded;
    double xMax, yMax;
    if (!(in >> tag) || tag != "DSAA"
        || !(in >> loaded.numx >> loaded.numy >> loaded.x0 >> xMax >> loaded.y0 >> yMax >> loaded.zMin >> loaded.zMax))
        return 0;
    loaded.values.resize((size_t)loaded.numx * loaded.numy);
    for (double& value : loaded.values)
        if (!(in >> value)) return 0;
    loaded.dx = (xMax - loaded.x0) / (loaded.numx - 1);
    loaded.dy = (yMax - loaded.y0) / (loaded.numy - 1);
    return SetGrid(loaded);
}

EXPORT int LoadGrid(int numx, int numy, double x0, double y0, double dx, double dy, int64_t values, double zMin, double zMax)
{
    const double* first = (const double*)values;
    return SetGrid({ numx, numy, x0, y0, dx, dy, zMin, zMax, std::vector<double>(first, first + (size_t)numx * numy) });
}

EXPORT int GetSurfaceParameter(int* xNum, int* yNum, double* deltaX, double* deltaY, double* zMin, double* zMax)
{
    if (grid.values.empty()) return 0;
    *xNum = grid.numx; *yNum = grid.numy; *deltaX = grid.dx; *deltaY = grid.dy; *zMin = grid.zMin; *zMax = grid.zMax;
    return 1;
}

EXPORT int GetSurfaceZRange(double* zMin, double* zMax)
{
    if (grid.values.empty()) return 0;
    *zMin = grid.zMin; *zMax = grid.zMax;
    return 1;
}

// After this many 3x3 dilation passes any one cell covers the whole grid.
EXPORT int GetDilateMax(int* diLateMax)
{
    if (grid.values.empty()) return 0;
    *diLateMax = std::max(grid.numx, grid.numy) - 1;
    return 1;
}

EXPORT double GetFaciesZMin() { return faciesZMin; }
EXPORT void SetFaciesZMin(double zValue) { faciesZMin = zValue; }
EXPORT double GetFaciesZMax() { return faciesZMax; }
EXPORT void SetFaciesZMax(double zValue) { faciesZMax = zValue; }
EXPORT int GetDilate() { return faciesDilate; }
EXPORT void SetDilate(int dilate) { faciesDilate = dilate; }
EXPORT double GetFaciesAreaMin() { return faciesAreaMin; }
EXPORT void SetFaciesAreaMin(double area) { faciesAreaMin = area; }
EXPORT int GetFaciesSmoothTimes() { return faciesSmoothTimes; }
EXPORT void SetFaciesSmoothTimes(int times) { faciesSmoothTimes = times; }

EXPORT void CreateLines()
{
    outlines.clear();
    if (grid.values.empty()) return;
    cv::Mat z(grid.numy, grid.numx, CV_64F, grid.values.data()), mask;
    cv::inRange(z, faciesZMin, faciesZMax, mask);
    for (int i = 0; i < faciesDilate; i++) cv::dilate(mask, mask, cv::Mat());
    for (int i = 0; i < faciesSmoothTimes; i++) cv::medianBlur(mask.clone(), mask, 3);
    std::vector<std::vector<cv::Point>> contours;
    cv::findContours(mask, contours, cv::RETR_EXTERNAL, cv::CHAIN_APPROX_SIMPLE);
    for (const auto& contour : contours)
    {
        if (cv::contourArea(contour) * grid.dx * grid.dy < faciesAreaMin) continue;
        std::vector<cv::Point2d> outline;
        for (const auto& p : contour) outline.emplace_back(grid.x0 + p.x * grid.dx, grid.y0 + p.y * grid.dy);
        outlines.push_back(outline);
    }
}

// One outline a line, its points as x,y separated by single spaces.
EXPORT void* GetContourData()
{
    std::string text;
    char point[64];
    for (const auto& outline : outlines)
    {
        for (size_t i = 0; i < outline.size(); i++)
        {
            snprintf(point, sizeof point, "%s%.15g,%.15g", i ? " " : "", outline[i].x, outline[i].y);
            text += point;
        }
        text += '\n';
    }
    return CopyOut(text.c_str(), text.size() + 1);
}

// The outline count, then for each outline its point count followed by its x, y pairs.
EXPORT void* GetContourDataPtr()
{
    std::vector<double> data{ (double)outlines.size() };
    for (const auto& outline : outlines)
    {
        data.push_back((double)outline.size());
        for (const auto& p : outline) { data.push_back(p.x); data.push_back(p.y); }
    }
    return CopyOut(data.data(), data.size() * sizeof(double));
}

EXPORT void DeletePointerArray(void* message) { free(message); }
