using UnityEngine;

/// <summary>
/// Builds a square height map by diamond-square on a grid of width 2^detail + 1.
/// </summary>
public class diamondSquare {

	private int detail;
	private int width;
	private float[,] map;
	/// <summary>
	/// A fixed base seed plus the iteration number makes each map reproducible.
	/// </summary>
	private int seed = 5197;

    /// <summary>
    /// constructer taking in the detail of the map and how many
    /// iterations there have been so we can uniqely will the tile range 
    /// that we fill the DiamondSquareAlgo
    /// sets the widths etc
    /// </summary>
    /// <param name="detail"></param>
    /// <param name="iteration"></param>
    public diamondSquare(int detail,  int iteration) {
        seed += iteration;
        // Resets Unity's global random state, which also affects later Random calls such as castle
        // placement.
        Random.InitState(seed);
        Debug.Log(Random.state.ToString());
		this.detail = detail;
		width = (int) Mathf.Pow (2, detail) + 1;
        map = new float[width, width];
        map[0, 0] = Random.Range(-1.0f, 1.0f);
        map[0, width - 1] = Random.Range(-1.0f, 1.0f);
        map[width - 1, 0] = Random.Range(-1.0f, 1.0f);
        map[width - 1, width - 1] = Random.Range(-1.0f, 1.0f);
        Debug.Log("DETAIL :" + detail + " WIDTH: " + width);
    }

    /// <summary>
    /// the main algo that creates the diamond square algo or random map
    /// </summary>
    /// <returns></returns>
	public float[,] generateMap() {
        // With detail 2: width 5, square sizes 4 then 2, with 1 then 4 squares, and range 0.5 then
        // 0.25.
        int sSize = width - 1;
        int hs = width / 2;
        int numberOfSquaresPerRow = 1;
        float randomRange = .5f;
        // Runs detail passes; each halves the square size and random range and doubles squares per
        // row.
        for (int scale = 1; scale < detail + 1; scale++) {
            for (int x = 0; x < numberOfSquaresPerRow; x++) {
                for (int y = 0; y < numberOfSquaresPerRow; y++) {
                    doDiamondSquare(x, y, sSize, hs, randomRange);
                }
            }
            sSize /= 2;
            hs = sSize / 2;
            numberOfSquaresPerRow *= 2;
            randomRange /= 2;
        }
        return map;
	}
    
    /// <summary>
    /// This is the inner depth of the algo the fills the map one diamond square
    /// at a time.
    /// </summary>
    /// <param name="xS"></param>
    /// <param name="yS"></param>
    /// <param name="sSize"></param>
    /// <param name="hs"></param>
    /// <param name="rRange"></param>
    private void doDiamondSquare(int xS, int yS, int sSize, int hs, float rRange) {
        // Square corners must already be set by the previous pass; edge midpoints shared by
        // neighbours are overwritten by the later square.
        int sX = xS * sSize;
        int sY = yS * sSize;
        float a = map[sX, sY];
        float b = map[sX + sSize, sY];
        float c = map[sX, sY + sSize];
        float d = map[sX + sSize, sY + sSize];
        float topMid = (a + b) / 2 + Random.Range(-rRange, rRange);
        float leftMid = (a + c) / 2 + Random.Range(-rRange, rRange);
        float rightMid = (b + d) / 2 + Random.Range(-rRange, rRange);
        float bottomMid = (c + d) / 2 + Random.Range(-rRange, rRange);
        // The centre averages the four new midpoints, not the corners, plus its own jitter.
        float average = ((topMid + leftMid + rightMid + bottomMid) / 4) + Random.Range(-rRange, rRange);

        map[sX + hs, sY] = topMid;
        map[sX, sY + hs] = leftMid;
        map[sX + sSize, sY + hs] = rightMid;
        map[sX + hs, sY + sSize] = bottomMid;
        map[sX + hs, sY + hs] = average;
    }

    /// <summary>
    /// a method thats used to see the way the world have been generated, it prints a string to the
    /// console
    /// </summary>
    public void toString () {
        // Each output line holds one x column, values to two decimals.
        string str = string.Empty;
        for (int x = 0; x < width; x ++) {
            string s = string.Empty;
            for (int y = 0; y < width; y ++) {
                s += map[x, y].ToString("F2") + ", ";
            }
            s += ("\n");
            str += s;
        }
        
        Debug.Log("This the is map: \n");
        Debug.Log(str);
    }

}
