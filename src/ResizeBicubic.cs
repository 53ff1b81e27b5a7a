/*
 * Resamples a height texture's red channel onto a 72x72 grid with a cubic B-spline kernel, and
 * keeps the inner 65x65 samples. Where a sample is positive, it is then scaled by noise, except
 * where a city texture marks the area.
 */
using UnityEngine;


/// <summary>
/// resize bicubic
/// </summary>
public class ResizeBicubic
{

    public static float[,] Resize(Texture2D sourceData, float[] noiseData, Texture2D Cities, float pxstartx, float pxstarty)
    {
        float[,] resizedData = new float[65, 65];

        Color[] pixelData = sourceData.GetPixels();

        int newWidth=72;
        int newHeight=72;


        int width = sourceData.width;
        int height = sourceData.height;

        // Source pixels per output sample; for a 512-wide source, tx is about 7.11.
        double tx = (double)width / newWidth;
        double ty = (double)height / newHeight;


        double rx, ry, x_diff, y_diff, totalR;
        int yFloor, xFloor, yCeil, xCeil;

        int yCeilMax = height - 1;
        int xCeilMax = width - 1;

        double weight_y_floor, weight_x_floor;
        Color color;


        for (int y = 0; y < newHeight; ++y)
        {

            ry = (y * ty) - 0.5;
      
            yFloor = (int)ry;
            y_diff = ry - yFloor;

            for (int x = 0; x < newWidth; ++x)
            {
                rx = (x  * tx) - 0.5;
     
                xFloor = (int)rx;
                x_diff = rx - xFloor;
                totalR = 0;

                for (int j = -1; j < 3; ++j)
                {

                    weight_y_floor = BiCubicKernel(y_diff - j);


                    yCeil = yFloor + j;
                    // Sample indices are clamped to the texture edges, so border pixels repeat
                    // rather than reading out of range.
                    if (yCeil < 0) yCeil = 0;
                    if (yCeil > yCeilMax) yCeil = yCeilMax;



                    for (int i = -1; i < 3; ++i)
                    {
                        weight_x_floor = weight_y_floor * BiCubicKernel(i - x_diff);


                        xCeil = xFloor + i;
                        if (xCeil < 0) xCeil = 0;
                        if (xCeil > xCeilMax) xCeil = xCeilMax;


                        color = pixelData[xCeil + yCeil * width];
                       
                        totalR += weight_x_floor * color.r;

                    }
                }
               
                    // Only x and y from 4 to 68 are kept, mapping to indices 0 to 64, so noiseData
                    // needs at least 65*65 values.
                    if (x > 3 && x < 69 && y > 3 && y < 69)
                    {

                        if (totalR > 0) { 
                            // The city value is sampled at the source pixel offset by pxstartx and
                            // pxstarty and normalized by 512. A city value of 1 cancels the noise.
                            float City = Cities.GetPixelBilinear((pxstartx + x * (float)tx) / 512, (pxstarty + y * (float)ty) / 512).r;
                            totalR += noiseData[(x-4) + (y-4) * 65] * totalR * (1 - City);
                        }


                        resizedData[y-4, x-4] = (float)totalR;
                    }
                
            }
        }

        return resizedData;
    }
    /// <summary>
    /// Returns zero when |x| exceeds 2, and the four weights for any offset sum to 1. At x = 0 only
    /// a = 8 and b = 1 are nonzero, which gives (8 - 4) / 6 = 2/3.
    /// </summary>
    public static double BiCubicKernel(double x)
    {
        if (x > 2)
            return 0;

        double a, b, c, d;
        double xm1 = x - 1;
        double xp1 = x + 1;
        double xp2 = x + 2;

        a = (xp2 <= 0) ? 0 : xp2 * xp2 * xp2;
        b = (xp1 <= 0) ? 0 : xp1 * xp1 * xp1;
        c = (x <= 0) ? 0 : x * x * x;
        d = (xm1 <= 0) ? 0 : xm1 * xm1 * xm1;
   
        return (0.16666666666666666666666666666667 * (a - (4 * b) + (6 * c) - (4 * d)));
    }

 


}
