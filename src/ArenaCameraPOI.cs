/*
 * Derives camera focus limits from grid node positions on the XZ plane. It computes the bounding
 * corners, the corner nodes along the edges, a center point, and a min/max box that limits where
 * the focus may move. ArenaCamera calls CalculatePOI, then reads and writes CenterPoint and reads
 * the rotate box.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArenaCameraPOI
{
	public Vector3 CenterPoint;
	public Vector3 TopLeftPoint;
	public Vector3 BottomRightPoint;

	public Vector3 TopLeftNodePoint;
	public Vector3 bottomLeftNodePoint;
	public Vector3 BottomRightNodePoint;

	/// <summary>
	/// Corners of the box that ArenaCamera clamps the focus into on x and z.
	/// </summary>
	public Vector3 MinCameraRotatePoint;
	public Vector3 MaxCameraRotatePoint;

    public ArenaCameraPOI()
    {
        CenterPoint         = Vector3.zero;
        TopLeftNodePoint    = Vector3.zero;
        BottomRightNodePoint= Vector3.zero;
        bottomLeftNodePoint = Vector3.zero;
        TopLeftPoint        = Vector3.zero;
        BottomRightPoint    = Vector3.zero;
    }

	public void CalculatePOI (GridNode[] gridNodes, Goal goal)
	{
		LinkedList<Vector3> vAllPoints = new LinkedList<Vector3>();

		// gridNodes must not be null; ArenaCamera checks before calling.
		foreach(GridNode gridNode in gridNodes)
		{
            vAllPoints.AddLast(gridNode.position);
		}

		// Seeds both corners with the first node. With no nodes, the corners keep their previous
		// values.
		if(vAllPoints.Count > 0)
		{
			TopLeftPoint 		= vAllPoints.First.Value;
			BottomRightPoint	= vAllPoints.First.Value;
		}
		
		// TopLeft takes min x and max z, and BottomRight takes max x and min z; y comes from the
		// first node. Nodes (0,0,0), (4,0,6) and (8,0,2) give (0,0,6) and (8,0,0).
		foreach(Vector3 vAllPoint in vAllPoints)
		{
			if(vAllPoint.x < TopLeftPoint.x)
			{
				TopLeftPoint.x = vAllPoint.x;
			}
			if(vAllPoint.z > TopLeftPoint.z)
			{
				TopLeftPoint.z = vAllPoint.z;
			}
			
			if(vAllPoint.x > BottomRightPoint.x)
			{
				BottomRightPoint.x = vAllPoint.x;
			}
			if(vAllPoint.z < BottomRightPoint.z)
			{
				BottomRightPoint.z = vAllPoint.z;
			}
		}

		TopLeftNodePoint	= TopLeftPoint;
		bottomLeftNodePoint = TopLeftPoint;

		BottomRightNodePoint= BottomRightPoint;

		// Get Node points
		if(gridNodes.Length > 0)
		{
			// Node points start from the first node's coordinate and then grow only along exact
			// float matches on the bottom row (min z) or the left column (min x).
			bottomLeftNodePoint.z = gridNodes[0].position.z;
			
			BottomRightNodePoint.x = gridNodes[0].position.x;
			
			TopLeftNodePoint.z = gridNodes[0].position.z;
			
			
			foreach(GridNode gridNode in gridNodes)
			{
				if(gridNode.position.z == BottomRightNodePoint.z)
				{
					if(gridNode.position.x > BottomRightNodePoint.x)
					{
						BottomRightNodePoint.x = gridNode.position.x;
					}
				}
				
				if(gridNode.position.x == TopLeftNodePoint.x)
				{
					if(gridNode.position.z > TopLeftNodePoint.z)
					{
						TopLeftNodePoint.z = gridNode.position.z;
					}
					
					if(gridNode.position.z < bottomLeftNodePoint.z)
					{
						bottomLeftNodePoint.z = gridNode.position.z;
					}
				}
			}
		}

		CenterPoint = (TopLeftPoint + BottomRightPoint) / 2;
		MinCameraRotatePoint = BottomRightPoint;
		// The min box sits 4 units left of center and at the lowest z. The max box has fixed x 19
		// and the highest z; with center x 4 the range is 0..19.
		MinCameraRotatePoint.x = CenterPoint.x - 4f;

		MaxCameraRotatePoint = new Vector3(19, 0, TopLeftPoint.z);

		// When center x exceeds 23, the min corner collapses onto the max corner.
		if(MinCameraRotatePoint.x > MaxCameraRotatePoint.x)
		{
			MinCameraRotatePoint = MaxCameraRotatePoint;
		}
		else if(MaxCameraRotatePoint.x < MinCameraRotatePoint.x)
		{
			MaxCameraRotatePoint = MinCameraRotatePoint;
		}

		// Keeps the center within the x range. Center 21 gives a range 17..19, so the center
		// becomes 19.
		if(CenterPoint.x > MaxCameraRotatePoint.x)
		{
			CenterPoint.x = MaxCameraRotatePoint.x;
		}
		else if(CenterPoint.x < MinCameraRotatePoint.x)
		{
			CenterPoint.x = MinCameraRotatePoint.x;
		}
	}
}
