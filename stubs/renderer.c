/*
 * Stand-in for the native renderer driver of the software device, built as
 * Skyhook.Graphics.Software.Drivers.DirectDraw.dll (an ELF shared object under that name).
 * It exports the functions that Driver.cs binds, under their bare names. Surfaces are 32-bit
 * ARGB pixel buffers in memory; there is no window output. Each presented frame is written as a
 * binary PPM to the path in the environment variable SKYHOOK_SCREEN when it is set, and
 * DeviceEndFrame waits out a 1/60 s frame as a display's retrace would.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

typedef struct { int Width, Height; uint32_t *Pixels; } Surface;
typedef struct { int Width, Height, Active; struct timespec NextFrame; } Device;

/* Same layouts as Driver.SpriteData and Driver.BrightnessFilterData. */
typedef struct { uint32_t Encoding, Width, Height; int32_t ShiftX, ShiftY; const int32_t *Data; } SpriteData;
typedef struct { uint32_t Width, Height; int32_t ShiftX, ShiftY; const int32_t *Data; } BrightnessFilterData;

static int Max(int a, int b) { return a > b ? a : b; }
static int Min(int a, int b) { return a < b ? a : b; }

/* Narrows the band minx..maxx, miny..maxy (max exclusive) to the surface. */
static void ClipBand(const Surface *surface, int *minx, int *miny, int *maxx, int *maxy)
{
    *minx = Max(*minx, 0);
    *miny = Max(*miny, 0);
    *maxx = Min(*maxx, surface->Width);
    *maxy = Min(*maxy, surface->Height);
}

Device *DeviceCreate(void *hwnd, int width, int height, int fullscreen)
{
    Device *device = calloc(1, sizeof(Device));
    device->Width = width;
    device->Height = height;
    device->Active = 1;
    clock_gettime(CLOCK_MONOTONIC, &device->NextFrame);
    return device;
}

void DeviceDelete(Device *device) { free(device); }
void DeviceDeactivate(Device *device) { device->Active = 0; }
void DeviceRestore(Device *device) { device->Active = 1; }
void DeviceBeginFrame(Device *device) { }

static void WriteScreen(const Surface *surface, const char *path)
{
    char temporary[4096];
    snprintf(temporary, sizeof temporary, "%s.tmp", path);
    FILE *file = fopen(temporary, "wb");
    if (file == NULL)
        return;
    fprintf(file, "P6\n%d %d\n255\n", surface->Width, surface->Height);
    for (int i = 0; i < surface->Width * surface->Height; i++)
    {
        uint32_t pixel = surface->Pixels[i];
        unsigned char rgb[3] = { (pixel >> 16) & 255, (pixel >> 8) & 255, pixel & 255 };
        fwrite(rgb, 1, 3, file);
    }
    fclose(file);
    rename(temporary, path);
}

/* A deactivated device presents nothing. */
void DeviceEndFrame(Device *device, Surface *surface)
{
    const char *path = getenv("SKYHOOK_SCREEN");
    if (device->Active && path != NULL && path[0] != 0)
        WriteScreen(surface, path);

    struct timespec now;
    clock_gettime(CLOCK_MONOTONIC, &now);
    device->NextFrame.tv_nsec += 1000000000L / 60;
    if (device->NextFrame.tv_nsec >= 1000000000L)
    {
        device->NextFrame.tv_sec++;
        device->NextFrame.tv_nsec -= 1000000000L;
    }
    if (device->NextFrame.tv_sec < now.tv_sec || (device->NextFrame.tv_sec == now.tv_sec && device->NextFrame.tv_nsec < now.tv_nsec))
        device->NextFrame = now;
    else
        clock_nanosleep(CLOCK_MONOTONIC, TIMER_ABSTIME, &device->NextFrame, NULL);
}

SpriteData *SpriteCreate(const SpriteData *data)
{
    SpriteData *sprite = malloc(sizeof(SpriteData));
    *sprite = *data;
    return sprite;
}

void SpriteDelete(SpriteData *sprite) { free(sprite); }

/* Each row holds a header with its pixel count in the upper 16 bits, the pixels and a closing
   0. Pixels whose alpha is 0 are not drawn. */
void SpriteDraw(const SpriteData *sprite, Surface *surface, int minx, int miny, int maxx, int maxy, int x, int y)
{
    const int32_t *data = sprite->Data;
    x += sprite->ShiftX;
    y += sprite->ShiftY;
    ClipBand(surface, &minx, &miny, &maxx, &maxy);
    for (int row = 0; row < (int)sprite->Height; row++)
    {
        int count = (uint32_t)*data++ >> 16;
        int py = y + row;
        for (int i = 0; i < count; i++)
        {
            uint32_t pixel = (uint32_t)data[i];
            int px = x + i;
            if ((pixel >> 24) != 0 && px >= minx && px < maxx && py >= miny && py < maxy)
                surface->Pixels[py * surface->Width + px] = pixel;
        }
        data += count + 1;
    }
}

BrightnessFilterData *BrightnessFilterCreate(const BrightnessFilterData *data)
{
    BrightnessFilterData *filter = malloc(sizeof(BrightnessFilterData));
    *filter = *data;
    return filter;
}

void BrightnessFilterDelete(BrightnessFilterData *filter) { free(filter); }

/* Scales each colour channel of the pixels in the filter's bound by the corner values
   (top-left, top-right, bottom-left, bottom-right) interpolated over the bound; 128 keeps a
   pixel unchanged. */
void BrightnessFilterDraw(const BrightnessFilterData *filter, Surface *surface, int minx, int miny, int maxx, int maxy, int x, int y,
    unsigned char v1, unsigned char v2, unsigned char v3, unsigned char v4)
{
    int left = x + filter->ShiftX, top = y + filter->ShiftY;
    int width = filter->Width, height = filter->Height;
    ClipBand(surface, &minx, &miny, &maxx, &maxy);
    for (int py = Max(top, miny); py < Min(top + height, maxy); py++)
        for (int px = Max(left, minx); px < Min(left + width, maxx); px++)
        {
            float u = width > 1 ? (float)(px - left) / (width - 1) : 0;
            float v = height > 1 ? (float)(py - top) / (height - 1) : 0;
            float upper = v1 + (v2 - v1) * u, lower = v3 + (v4 - v3) * u;
            float value = upper + (lower - upper) * v;
            uint32_t *pixel = &surface->Pixels[py * surface->Width + px];
            uint32_t result = *pixel & 0xff000000u;
            for (int shift = 0; shift <= 16; shift += 8)
            {
                int channel = (int)(((*pixel >> shift) & 255) * value / 128 + 0.5f);
                result |= (uint32_t)Min(channel, 255) << shift;
            }
            *pixel = result;
        }
}

Surface *SurfaceCreate(int width, int height)
{
    Surface *surface = malloc(sizeof(Surface));
    surface->Width = width;
    surface->Height = height;
    surface->Pixels = calloc((size_t)width * height, sizeof(uint32_t));
    return surface;
}

void SurfaceDelete(Surface *surface)
{
    free(surface->Pixels);
    free(surface);
}

void SurfaceClear(Surface *surface, uint32_t color, int x, int y, int width, int height)
{
    int maxx = x + width, maxy = y + height;
    ClipBand(surface, &x, &y, &maxx, &maxy);
    for (int py = y; py < maxy; py++)
        for (int px = x; px < maxx; px++)
            surface->Pixels[py * surface->Width + px] = color;
}

void SurfaceClearAll(Surface *surface, uint32_t color)
{
    SurfaceClear(surface, color, 0, 0, surface->Width, surface->Height);
}

void SurfaceCopyAll(Surface *source, Surface *destination)
{
    memcpy(destination->Pixels, source->Pixels,
        sizeof(uint32_t) * Min(source->Width * source->Height, destination->Width * destination->Height));
}

/* Copies rows with memmove, in the order that keeps an overlapping source intact. */
void SurfaceCopy(Surface *source, Surface *destination, int srcx, int srcy, int destx, int desty, int width, int height)
{
    int cut;
    if ((cut = Max(-srcx, -destx)) > 0) { srcx += cut; destx += cut; width -= cut; }
    if ((cut = Max(-srcy, -desty)) > 0) { srcy += cut; desty += cut; height -= cut; }
    width = Min(width, Min(source->Width - srcx, destination->Width - destx));
    height = Min(height, Min(source->Height - srcy, destination->Height - desty));
    if (width <= 0 || height <= 0)
        return;
    int downwards = source != destination || desty <= srcy;
    for (int i = 0; i < height; i++)
    {
        int row = downwards ? i : height - 1 - i;
        memmove(&destination->Pixels[(desty + row) * destination->Width + destx],
            &source->Pixels[(srcy + row) * source->Width + srcx], sizeof(uint32_t) * width);
    }
}

void SurfaceMove(Surface *surface, int srcx, int srcy, int destx, int desty, int width, int height)
{
    SurfaceCopy(surface, surface, srcx, srcy, destx, desty, width, height);
}

/* Bresenham line, plotted only inside the band and the surface. */
void LineDraw(int color, Surface *target, int minx, int miny, int maxx, int maxy, int x, int y, int endx, int endy)
{
    int dx = abs(endx - x), dy = -abs(endy - y);
    int stepx = x < endx ? 1 : -1, stepy = y < endy ? 1 : -1;
    int error = dx + dy;
    ClipBand(target, &minx, &miny, &maxx, &maxy);
    for (;;)
    {
        if (x >= minx && x < maxx && y >= miny && y < maxy)
            target->Pixels[y * target->Width + x] = (uint32_t)color;
        if (x == endx && y == endy)
            break;
        int twice = 2 * error;
        if (twice >= dy) { error += dy; x += stepx; }
        if (twice <= dx) { error += dx; y += stepy; }
    }
}
