/*
 * Checks Border's mesh building. SetBorderMesh puts an outline of the cells on the MeshFilter and
 * destroys the mesh it replaces. CreateLineMesh turns a closed point list into a strip with
 * widened corners and UVs along its length. CreateBorderMesh gives one loop per separate group of
 * cells plus one per enclosed hole. Loops counts outlines from vertex and triangle totals alone.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class BorderTests : SceneTest
{
	/// <summary>
	/// Reads the numbers as x, y pairs, so Cells(0, 0, 3, 0) gives the cells (0,0) and (3,0).
	/// </summary>
	private static List<Point> Cells(params int[] xy)
	{
		List<Point> cells = new List<Point>();
		for (int i = 0; i < xy.Length; i += 2)
		{
			cells.Add(new Point { x = xy[i], y = xy[i + 1] });
		}
		return cells;
	}

	// Each closed line is a strip of 2n vertices and 2n - 2 triangles.
	private static int Loops(Mesh mesh)
	{
		// For a single cell, 26 vertices and 24 triangles give (26 - 24) / 2 = 1 loop.
		return (mesh.vertices.Length - mesh.triangles.Length / 3) / 2;
	}

	private static int Loops(List<Point> cells)
	{
		return Loops(Border.CreateBorderMesh(cells, 1f, 0.07f, 0.15f, 3f));
	}

	[Fact]
	public void SetBorderMesh_PutsOneOutlineAroundTheCellsOnTheMeshFilter()
	{
		MeshFilter filter = Add<MeshFilter>("board");
		Border border = filter.gameObject.AddComponent<Border>();
		border.BlockPixel = 100f;
		border.SetBorderMesh(Cells(0, 0, 1, 0, 0, 1, 1, 1));
		Mesh first = filter.sharedMesh;

		Assert.Equal(1, Loops(first));
		AssertAt(new Vector3(0.5f, 0.5f, 0f), first.bounds.center);
		Assert.InRange(first.bounds.size.x, 2f, 2.3f);

		border.SetBorderMesh(Cells(0, 0));
		// Object's bool conversion is false once an object is destroyed, so setting the second
		// mesh destroyed the first.
		Assert.False(first);
		// One cell: four corners of three points each, and the point that closes the loop.
		Assert.Equal(13 * 2, filter.sharedMesh.vertices.Length);
	}

	[Fact]
	public void CreateLineMesh_WidensCornersAndRepeatsUVAlongTheLoop()
	{
		Vector3[] square = { Vector3.zero, new Vector3(1, 0, 0), new Vector3(1, 1, 0), new Vector3(0, 1, 0), Vector3.zero };
		Mesh mesh = Border.CreateLineMesh(square, 0.2f, 3f, false, true);

		// The corner vertex moves 0.1 along both axes, about 0.14 from the point, which is more
		// than half the 0.2 width.
		AssertAt(new Vector3(-0.1f, -0.1f, 0f), mesh.vertices[0]);
		AssertAt(new Vector3(0.1f, 0.1f, 0f), mesh.vertices[1]);
		// 24 indices make 8 triangles, two for each of the four sides.
		Assert.Equal(24, mesh.triangles.Length);
		// Vertex 9 belongs to the fifth point, which closes the loop after a length of 4; 12 is
		// that length times the 3 passed in.
		Assert.Equal(12f, mesh.uv[9].x, 3);
	}

	[Fact]
	public void CreateBorderMesh_DrawsOneLoopPerGroupAndPerEnclosedHole()
	{
		Assert.Equal(2, Loops(Cells(0, 0, 3, 0)));
		// (0,0) and (1,1) meet only at a corner, yet they give one loop.
		Assert.Equal(1, Loops(Cells(0, 0, 1, 1)));
		// A 3 by 3 ring with (1,1) empty gives the outer loop plus the hole's loop.
		Assert.Equal(2, Loops(Cells(0, 0, 1, 0, 2, 0, 0, 1, 2, 1, 0, 2, 1, 2, 2, 2)));
		// (1,0) is missing on the edge, so the gap is open and adds no loop.
		Assert.Equal(1, Loops(Cells(0, 0, 2, 0, 0, 1, 1, 1, 2, 1)));
	}
}
