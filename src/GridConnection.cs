/*
 * A plain pair of grid nodes with no behaviour of its own.
 */
using UnityEngine;

public class GridConnection {
	public GridNode nodeA;
	public GridNode nodeB;
}
