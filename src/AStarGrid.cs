using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The survival board for path finding: TileList tells for each cell whether it is free, and
/// GameManager marks the cells under the snake false. The head dies past 0..20, so the board has
/// Size = 21 cells on each side.
/// </summary>
public class AStarGrid {
	public static int Size = 21;
	public static Dictionary<Vector2, bool> TileList = Enumerable.Range(0, Size * Size).ToDictionary(i => new Vector2(i % Size, i / Size), i => true);
}
