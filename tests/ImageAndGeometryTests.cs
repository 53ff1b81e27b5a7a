/*
 * Checks several helpers, each test on small hand-built inputs: bicubic resizing of a height map
 * with noise, a blur of a captured frame done on the CPU, halo mesh building, hiding and showing
 * renderers by child path, line intersection, and solar and day-count conversions. Each test
 * builds its inputs, calls one helper through the game's own classes, and asserts on the values or
 * components it leaves behind.
 */
using System;
using UnityEngine;
using Xunit;

public class ImageAndGeometryTests : GameTest
{
    [Fact]
    public void ResizeBicubicScalesAFlatHeightMapAndAddsNoiseAwayFromCities()
    {
        Texture2D source = new Texture2D(16, 16, TextureFormat.RGBA32, false);
        Color[] grey = new Color[16 * 16];
        for (int i = 0; i < grey.Length; i++) grey[i] = new Color(0.5f, 0.5f, 0.5f, 1f);
        source.SetPixels(0, 0, 16, 16, grey);
        Texture2D cities = new Texture2D(4, 4, TextureFormat.RGBA32, false);
        cities.SetPixels(0, 0, 4, 4, new Color[16]);
        // The noise grid is 65 by 65 with one 1 at its first cell, so only the corner should
        // differ from the flat grey.
        float[] noise = new float[65 * 65];
        noise[0] = 1f;

        float[,] resized = ResizeBicubic.Resize(source, noise, cities, 0, 0);

        // The output takes its size from the noise grid, 65, not from the 16-pixel source.
        Assert.Equal(65, resized.GetLength(0));
        Assert.Equal(0.5f, resized[10, 10], 2);
        // The corner reads 1, not the source's 0.5 plus the noise's 1.
        Assert.Equal(1f, resized[0, 0], 2);
    }

    [Fact]
    public void BlurCameraBlursTheCapturedFrameOnTheCpu()
    {
        Screen.width = 16;
        Screen.height = 16;
        GameObject go = FrameLoop.CreateSceneObject("BlurCamera", typeof(Camera), typeof(BlurCamera));
        Color[] frame = new Color[8 * 8];
        // An 8-by-8 frame with one white pixel at row 3, column 3, flat index 27.
        frame[3 * 8 + 3] = new Color(1f, 1f, 1f, 1f);
        BlurCamera.renderTexture.m_Pixels = frame;
        BlurMapper mapper = FrameLoop.CreateSceneObject("BlurMapper", typeof(BlurMapper)).GetComponent<BlurMapper>();

        BlurCamera.instance.startCapture();
        FrameLoop.RunFrames(2);

        Color32[] blurred = BlurCamera.captured.GetPixels32();
        // In place: the left and upper neighbours already hold 255 / 6 when the lit pixel is blurred.
        Assert.Equal((255 * 2 + 42 + 42) / 6, blurred[3 * 8 + 3].r);
        // The right neighbour is blurred after the lit pixel and so picks up part of it.
        Assert.True(blurred[3 * 8 + 4].r > 0);
        // Once the capture is done, the camera is switched off.
        Assert.False(go.GetComponent<Camera>().enabled);
        // The widgets show the blurred copy, not the camera's raw render.
        Assert.Same(BlurCamera.captured, mapper.text.mainTexture);
    }

    [Fact]
    public void HaloGeneratorBuildsFourVerticesAndSixIndicesPerHalo()
    {
        CyvavanHaloGenerator generator = new CyvavanHaloGenerator();
        CyvavanHaloGenerator.CyvavanHaloDef[] halos =
        {
            new CyvavanHaloGenerator.CyvavanHaloDef(new Vector3(0, 10, 0), 2f, Color.red),
            new CyvavanHaloGenerator.CyvavanHaloDef(new Vector3(5, -3, 0), 1f, Color.white)
        };

        GameObject halo = generator.CreateHaloGameObject(halos, new Material(Shader.Find("Diffuse")));

        Assert.NotNull(halo.GetComponent<MeshFilter>().sharedMesh);
        // Four vertices and six indices per halo: two halos give 8 and 12.
        Assert.Equal(8, generator.verts.Length);
        Assert.Equal(12, generator.indices.Length);
        // The bounds come from centre y plus or minus size: -3 - 1 = -4 and 10 + 2 = 12.
        Assert.Equal(-4f, generator.minY, 3);
        Assert.Equal(12f, generator.maxY, 3);
    }

    [Fact]
    public void MeshHelperHidesAndShowsASubtreeByPath()
    {
        GameObject root = new GameObject("root");
        GameObject wing = new GameObject("wing", typeof(MeshRenderer));
        GameObject flap = new GameObject("flap", typeof(MeshRenderer));
        wing.transform.parent = root.transform;
        flap.transform.parent = wing.transform;

        // A name with no matching child, here "missing", is passed over, and hiding "wing" also
        // disables the renderer of its child.
        MeshHelper.Hide(root.transform, new[] { "wing", "missing" });
        Assert.False(wing.GetComponent<MeshRenderer>().enabled);
        Assert.False(flap.GetComponent<MeshRenderer>().enabled);

        // Showing "wing/flap" enables only that descendant and leaves its parent hidden.
        MeshHelper.Show(root.transform, new[] { "wing/flap" });
        Assert.True(flap.GetComponent<MeshRenderer>().enabled);
        Assert.False(wing.GetComponent<MeshRenderer>().enabled);
    }

    [Fact]
    public void LinesIntersectOnlyWithinTheFirstSegment()
    {
        Vector3 hit;
        // The second line crosses x = 1, which lies inside the first segment when it runs to x =
        // 4.
        Assert.True(Intersection.LineLineIntersection(out hit, new Vector3(0, 0, 0), new Vector3(4, 0, 0), new Vector3(1, -1, 0), new Vector3(0, 2, 0)));
        Assert.Equal(1f, hit.x, 4);
        // With the first segment ending at x = 0.5, the same crossing falls outside it.
        Assert.False(Intersection.LineLineIntersection(out hit, new Vector3(0, 0, 0), new Vector3(0.5f, 0, 0), new Vector3(1, -1, 0), new Vector3(0, 2, 0)));
        // Lines in the planes z = 0 and z = 1 never meet, and the out value is left at zero.
        Assert.False(Intersection.LineLineIntersection(out hit, new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(0, 0, 1), new Vector3(0, 1, 0)));
        Assert.Equal(Vector3.zero, hit);
    }

    [Fact]
    public void SolarZenithIsAnAngleAndJulianDaysCountFromJ2000()
    {
        // Only the range is checked: the result is an angle between 0 and 180 degrees.
        float zenith = SolarZenith.ComputeSolarZenith(45f, 9f);
        Assert.InRange(zenith, 0f, 180f);
        Assert.Equal(0.5f, SolarZenith.ConvertToJulian2000(new DateTime(2000, 1, 1, 12, 0, 0)), 3);
        // Noon a year after the reference noon gives 366.5, because the year between has 366 days.
        Assert.Equal(366.5f, SolarZenith.ConvertToJulian2000(new DateTime(2001, 1, 1, 12, 0, 0)), 3);
    }
}
