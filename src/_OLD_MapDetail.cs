/*
 * Shows a high-detail patch over a wrapping world map made of 64 by 42 tiles, drawing a 4 by 4
 * block of tiles into one 1024x1024 texture at 256 pixels per tile. isMapMoving turns the map's
 * local position into a tile column and row, and starts the LoadDetail coroutine once the map
 * stops while the camera is zoomed in below orthographic size 0.1. LoadDetail reuses the texture
 * when the block moved by a single tile, loading only the new row or column; otherwise it reloads
 * all 16 tiles. Each tile is read as image bytes from a cached TextAsset. loadRequestReference, a
 * Time.time stamp, lets a newer request cancel an older load.
 */
#region

using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

#endregion

public class _OLD_MapDetail : MonoBehaviour {
    public Camera cameraRef;
    public MapMove mapMove;
    public Transform map;
    private int quadro_x = 6;
    private int quadro_y = 6;
    /// <summary>
    /// -100 marks no tile. The old pair is what isMapMoving compares against; the textured pair is
    /// what World currently holds.
    /// </summary>
    private int old_quadroX = -100;
    private int old_quadroY = -100;
    private int textured_QuadroX = -100;
    private int textured_QuadroY = -100;
    /// <summary>
    /// Time.time of the latest tile change. Each LoadDetail run keeps a copy and stops once the two
    /// differ.
    /// </summary>
    private float loadRequestReference;

    private Texture2D World;

    private Vector3 currentMapDelta;
    public TextAsset emptyElevationMap;
    private Vector3 newDetailMapDelta;
    /// <summary>
    /// Loaded height assets keyed by resource path, trimmed to 12 entries after each load.
    /// </summary>
    private readonly Dictionary<string, TextAsset> assetCache = new Dictionary<string, TextAsset>();

    private void Start() {
        World = new Texture2D(1024, 1024, TextureFormat.RGB24, false);
        GetComponent<Renderer>().material.SetTexture("_MainTex", World);

        // Hidden until the first detail load finishes.
        GetComponent<Renderer>().enabled = false;
        loadRequestReference = 0;
    }

    public void isMapMoving(bool isMoving) {
        // With map.localPosition (0.125, 0) the offset is zero: longitude 2 gives column 64 - 32 -
        // 4 = 28, and mpos.y 0 gives row 41 - 21 - 1 = 19.
        var mpos = map.localPosition - new Vector3(0.125f, 0, 0);
        var longitudine = mpos.x + 2; // AGGIUNTA DEL MERIDIANO DI GREENWICH
        // Wraps by 4 units, the width of 64 columns of 1/16.
        if (longitudine < 0) {
            longitudine += 4;
        }
        quadro_x = 64 - (int) (longitudine/(1/16f)) - 4; //DIVISIONE PROGRESSIVA DEI QUADRETTI DEI QUALI HO BISOGNO ( POSIZIONAMENTO INTEGRATO SULLA MAPPA)
        // C# % keeps the sign, so negative results are shifted up by 64.
        quadro_x %= 64;
        if (quadro_x < 0) {
            quadro_x += 64;
        }
        // Rows are 1/16 unit high, and only negative rows are wrapped, by 42.
        quadro_y = 41 - (int) ((mpos.y + 1.3125f)/(1/16f)) - 1;
        if (quadro_y < 0) {
            quadro_y += 42;
        }

        // Any tile change restamps the request, which cancels a load still in progress.
        if (quadro_x != old_quadroX || quadro_y != old_quadroY) {
            loadRequestReference = Time.time;
            if (!isMoving && cameraRef.orthographicSize < 0.1f) {
                // Places the patch relative to tile (30, 19), with one tile being 1/64 wide and
                // 1/42 high, at z -0.01.
                var n = new Vector3((quadro_x - 30)*1f/64, (quadro_y - 19)*1f/42, -0.01f);

                // Past these x limits the map has wrapped, so the patch is shifted by one unit to
                // follow it.
                if (map.localPosition.x > 1.9375f) {
                    n -= Vector3.right*1f;
                }

                if (map.localPosition.x < -2.0625f) {
                    n += Vector3.right*1f;
                }

                newDetailMapDelta = n;
                old_quadroX = quadro_x;
                old_quadroY = quadro_y;
                StartCoroutine(LoadDetail());
            }
            else {
                // Forgetting the old tile makes the next stopped, zoomed-in call start a load,
                // even on the same tile.
                old_quadroX = old_quadroY = -100;
                if (cameraRef.orthographicSize >= 0.1f) {
                    GetComponent<Renderer>().enabled = false;
                }
            }
        }
    }


    private IEnumerator LoadDetail()
    {
        // The tile values are copied because isMapMoving can change the fields while this
        // coroutine waits.
        var reference = loadRequestReference;
        var request_quadroX = quadro_x;
        var request_quadroY = quadro_y;
        var partialLoad = false;

        // Same column, one row off: shift three quarters of the texture by 256 px and load just
        // the four tiles of the new row.
        if (request_quadroX == textured_QuadroX) {
            if (request_quadroY == textured_QuadroY + 1 || request_quadroY == textured_QuadroY - 1) {
                var y = 0;
                if (request_quadroY == textured_QuadroY + 1) {
                    // When the row increased by one, block rows 1-3 slide down into 0-2 and the
                    // new tiles go to block row 3. The other direction slides 0-2 up and fills row
                    // 0.
                    World.SetPixels(0, 0, 1024, 768, World.GetPixels(0, 256, 1024, 768));
                    y = 3;
                }
                else {
                    World.SetPixels(0, 256, 1024, 768, World.GetPixels(0, 0, 1024, 768));
                    y = 0;
                }
                // Marked invalid while the texture is half updated, so an interrupted load is not
                // taken as a valid base for the next partial shift.
                textured_QuadroX = textured_QuadroY = -100;

                // Block row j holds tile row request_quadroY + j, wrapped into 0..41.
                var ty = LerpQuadroY(request_quadroY + y);


                for (var x = 0; x < 4; x++) {
                    yield return null;

                    // A newer request breaks out here; the final check below then skips applying
                    // the texture.
                    if (reference != loadRequestReference) {
                        break;
                    }

                    var tx = LerpQuadroX(request_quadroX + x);

                
                    var key = string.Format("world/heights/heightdata_{0:00}_{1:00}", tx, ty);
                    TextAsset asset;
                    if (assetCache.ContainsKey(key)) {
                        asset = assetCache[key];
                    }
                    else {
                        var requestAsset = Resources.LoadAsync(key, typeof (TextAsset));

                        yield return requestAsset;

                        asset = requestAsset.asset as TextAsset;
                        if (asset == null) {
                            asset = emptyElevationMap;
                        }

                        // Rechecked after waiting, since another LoadDetail run may have cached
                        // the same key meanwhile.
                        if (!assetCache.ContainsKey(key)) {
                            assetCache.Add(key, asset);
                        }
                    }

                    WritePixel(asset, x, y);
                }

                partialLoad = true;
            }

          
        }
        else {
            // Same row, one column off: the same shift is done along x.
            if (request_quadroY == textured_QuadroY) {
                if (request_quadroX == textured_QuadroX + 1 || request_quadroX == textured_QuadroX - 1) {
                    var x = 0;
                    if (request_quadroX == textured_QuadroX + 1) {
                        World.SetPixels(0, 0, 768, 1024, World.GetPixels(256, 0, 768, 1024));
                        x = 3;
                    }
                    else {
                        World.SetPixels(256, 0, 768, 1024, World.GetPixels(0, 0, 768, 1024));
                        x = 0;
                    }

                    textured_QuadroX = textured_QuadroY = -100;
                    var tx = LerpQuadroX(request_quadroX + x);

                    for (var y = 0; y < 4; y++) {
                        yield return null;

                        if (reference != loadRequestReference) {
                            break;
                        }
                        var ty = LerpQuadroY(request_quadroY + y);
                        var key = string.Format("world/heights/heightdata_{0:00}_{1:00}", tx, ty);
                        TextAsset asset;
                        if (assetCache.ContainsKey(key)) {
                            asset = assetCache[key];
                        }
                        else {
                            var requestAsset = Resources.LoadAsync(key, typeof (TextAsset));

                            yield return requestAsset;

                            asset = requestAsset.asset as TextAsset;
                            if (asset == null) {
                                asset = emptyElevationMap;
                            }

                            if (!assetCache.ContainsKey(key)) {
                                assetCache.Add(key, asset);
                            }
                        }

                        WritePixel(asset, x, y);
                    }
                    partialLoad = true;
                }
            }
        }

        // Neither a single-row nor a single-column move, so all 16 tiles are reloaded, each after
        // a yielded frame.
        if (!partialLoad) {
            textured_QuadroX = textured_QuadroY = -100;

            for (var x = 0; x < 4; x++) {
                var tx = LerpQuadroX(request_quadroX + x);
                if (reference != loadRequestReference) {
                    break;
                }

                for (var y = 0; y < 4; y++) {
                    yield return null;

                    // This break leaves only the inner loop; the outer check catches the cancel
                    // before the next column.
                    if (reference != loadRequestReference) {
                        break;
                    }


                    var ty = LerpQuadroY(request_quadroY + y);


                    var key = string.Format("world/heights/heightdata_{0:00}_{1:00}", tx, ty);

                    TextAsset asset;
                    if (assetCache.ContainsKey(key)) {
                        asset = assetCache[key];
                    }
                    else {
                        var requestAsset = Resources.LoadAsync(key, typeof (TextAsset));

                        yield return requestAsset;

                        asset = requestAsset.asset as TextAsset;
                        if (asset == null) {
                            asset = emptyElevationMap;
                        }

                        if (!assetCache.ContainsKey(key)) {
                            assetCache.Add(key, asset);
                        }
                    }
                    WritePixel(asset, x, y);
                }
            }
        }

        // Repeatedly removes the entry that enumerates last until 12 remain; Dictionary
        // enumeration order is not specified.
        while (assetCache.Count > 12) {
            assetCache.Remove(assetCache.ElementAt(assetCache.Count - 1).Key);
        }


        yield return null;
        // An unchanged stamp means no tile change since the request, so quadro_x and quadro_y
        // still equal the requested tile.
        if (reference == loadRequestReference) {
            textured_QuadroX = quadro_x;
            textured_QuadroY = quadro_y;

            // Apply uploads all SetPixels changes at once, and the patch only shows if the camera
            // is still zoomed in.
            World.Apply();
            if (cameraRef.orthographicSize < 0.1f) {
                GetComponent<Renderer>().enabled = true;
            }
            currentMapDelta = newDetailMapDelta;
            transform.localPosition = currentMapDelta;



            yield return null;
        }
    }

    /// <summary>
    /// Wraps by one period only, which is enough for request + 0..3: -1 gives 63 and 64 gives 0.
    /// </summary>
    private int LerpQuadroX(int tx) {
        if (tx < 0) {
            tx += 64;
        }
        if (tx > 63) {
            tx -= 64;
        }
        return tx;
    }

    /// <summary>
    /// The same single wrap over 42 rows: -1 gives 41 and 42 gives 0.
    /// </summary>
    private int LerpQuadroY(int ty) {
        if (ty < 0) {
            ty += 42;
        }
        if (ty > 41) {
            ty -= 42;
        }
        return ty;
    }

    /// <summary>
    /// LoadImage decodes the asset bytes as PNG or JPG and sizes the texture to the image. Its
    /// pixels fill the 256x256 block at (blockX, blockY), and the temporary texture is then
    /// destroyed.
    /// </summary>
    private void WritePixel(TextAsset asset, int blockX, int blockY) {
        var texture = new Texture2D(256, 256, TextureFormat.RGB24, false);
        texture.LoadImage(asset.bytes);
        World.SetPixels(256*blockX, 256*blockY, 256, 256, texture.GetPixels());
        Destroy(texture);
    }
}
