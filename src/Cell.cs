using UnityEngine;

/// <summary>
/// One cell of the memory game's grid. GeneratingPlayer sets its place when it builds the grid.
/// </summary>
public class Cell : MonoBehaviour {

	// The cell's index in GeneratingPlayer.playerObjects[row, column].
	public int row, column;
}
