/*
 * Builds one outline mesh around a set of occupied grid cells, including the rims of enclosed
 * holes. CreateBorderMesh fills a grid of MeshInfo cells, marks the occupied ones, groups them
 * with ConnectedComponentLabeling, traces each group's edge with DetectingMarchingSquares, rounds
 * right-angle corners with MakeRound and turns each loop into a textured strip with
 * CreateLineMesh. The grid is then inverted and relabelled so that empty regions touching no grid
 * edge are traced as well. SetBorderMesh scales the inspector values and hands the merged mesh to
 * the MeshFilter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[Serializable]
public class Point
{
    public int x;
    public int y;
}

/// <summary>
/// One grid cell; Label 0 means not yet labelled, or not part of any component in the current pass.
/// </summary>
public class MeshInfo
{
    public int x;
    public int y;
    public bool Exist;
    public int Label;

    public MeshInfo(int _x, int _y)
    {
        x = _x;
        y = _y;
        Exist = false;
        Label = 0;
    }
}

public class ListMeshInfo : List<MeshInfo>
{
    public ListMeshInfo()
    {
    }

    /// <summary>
    /// Uses a linear Find, so each lookup costs time proportional to the grid size. Coordinates
    /// outside the grid return null, which the labelling and tracing code treat as an empty
    /// neighbour.
    /// </summary>
    public MeshInfo this[int _x, int _y]
    {
        get
        {
            return Find(find => find.x == _x && find.y == _y);
        }
    }

}

public class Border : MonoBehaviour
{
    private Mesh mesh;
    /// <summary>
    /// BlockPixel, round and lineWidth are in hundredths: SetBorderMesh multiplies each by 0.01, so
    /// lineWidth 15 becomes 0.15. lineUVScale is used as is.
    /// </summary>
    public float BlockPixel = 1.0f;
    public float round = 7.0f;
    public float lineWidth = 15.0f;
    public float lineUVScale = 3f;
    public enum LineOffset
    {
        Centered,   //삼각형 면의 기준이 되는 라인의 가운데에서 정점의 위치를 잡는다. 
        Inner,      //모서리 버텍스에서 노말 방향 안쪽으로 정점의 위치를 잡는다.
        Outer       //모서리 버텍스에서 노말 방향 바깥쪽으로 정점의 위치를 잡는다.
    }

    public void SetBorderMesh(List<Point> data)
    {
        float blockSize = BlockPixel * 0.01f;
        float _round = round * 0.01f;
        float _lineWidth = lineWidth * 0.01f;

        // Destroys the mesh from the previous call so that repeated calls do not pile up meshes.
        if (mesh != null)
        {
            DestroyImmediate(mesh, true);
            mesh = null;
        }

        mesh = CreateBorderMesh(data, blockSize, _round, _lineWidth, lineUVScale);
        // A MeshFilter is required on this GameObject.
        GetComponent<MeshFilter>().sharedMesh = mesh;
    }

    /// <summary>
    /// Data must not be empty, since Min and Max throw on an empty list. The caller owns the
    /// returned mesh.
    /// </summary>
    public static Mesh CreateBorderMesh(List<Point> data, float blockSize, float round, float lineWidth, float lineUVScale)
    {
        int minX = data.Min(r => r.x);
        int maxX = data.Max(r => r.x);
        int minY = data.Min(r => r.y);
        int maxY = data.Max(r => r.y);
        ListMeshInfo mapInfo = new ListMeshInfo();

        // Cells are added lowest row first, with x ascending within a row. Labelling looks only at
        // neighbours already visited in this order, and the trace picks its start cell by it.
        for (int y = minY; y <= maxY; y++)
        {
            for (int x = minX = 0; x <= maxX; x++)
            {
                mapInfo.Add(new MeshInfo(x, y));
            }
        }

        foreach (Point pos in data)
        {
            mapInfo[pos.x, pos.y].Exist = true;
        }

        //외곽선
        int labelCount = ConnectedComponentLabeling(mapInfo);

        List<Mesh> outlines = new List<Mesh>();
        Vector3 offset = new Vector3(blockSize * 0.5f, blockSize * 0.5f, 0);

        // Label numbers may have gaps; a label with no cells traces as null and is skipped.
        for (int i = 1; i <= labelCount; i++)
        {
            Point[] points = DetectingMarchingSquares(mapInfo, i);

            if (points == null)
            {
                continue;
            }

            List<Vector3> vec = new List<Vector3>();
            for (int j = 0; j < points.Length; j++)
            {
                vec.Add(new Vector3(points[j].x * blockSize, points[j].y * blockSize, 0) + offset);
            }
            vec = MakeRound(vec, round);
            outlines.Add(CreateLineMesh(vec.ToArray(), lineWidth, lineUVScale, false, true));
        }

        //내부의 구멍
        foreach (MeshInfo mi in mapInfo)
        {
            // Hole pass: empty cells become the components, and the outline pass's labels are
            // cleared first.
            mi.Label = 0;
            mi.Exist = true;
        }

        foreach (Point pos in data)
        {
            mapInfo[pos.x, pos.y].Exist = false;
        }

        labelCount = ConnectedComponentLabeling(mapInfo, false);     //외곽 모서리 연결 방식 때문에 4방향만으로 계산

        List<int> outLabels = new List<int>();
        for (int i = 1; i <= labelCount; i++)
        {
            outLabels.Add(i);
        }

        // An empty region that reaches the grid's edge rows or columns is open to the outside, so
        // its label is dropped. The labels that remain are enclosed holes, such as the single
        // empty cell in the middle of a ring of cells.
        for (int y = minY; y <= maxY; y++)
        {
            if (outLabels.Contains(mapInfo[minX, y].Label))
            {
                outLabels.Remove(mapInfo[minX, y].Label);
            }

            if (outLabels.Contains(mapInfo[maxX, y].Label))
            {
                outLabels.Remove(mapInfo[maxX, y].Label);
            }
        }

        for (int x = minX; x <= maxX; x++)
        {
            if (outLabels.Contains(mapInfo[x, minY].Label))
            {
                outLabels.Remove(mapInfo[x, minY].Label);
            }

            if (outLabels.Contains(mapInfo[x, maxY].Label))
            {
                outLabels.Remove(mapInfo[x, maxY].Label);
            }
        }

        foreach (var item in outLabels)
        {
            Point[] points = DetectingMarchingSquares(mapInfo, item);

            if (points == null)
            {
                continue;
            }

            List<Vector3> vec = new List<Vector3>();
            for (int j = 0; j < points.Length; j++)
            {
                vec.Add(new Vector3(points[j].x * blockSize, points[j].y * blockSize, 0) + offset);
            }
            vec = MakeRound(vec, round);
            outlines.Add(CreateLineMesh(vec.ToArray(), lineWidth, lineUVScale, false, true));
        }

        //CombineInstances
        Mesh rt = new Mesh();
        // With mergeSubMeshes true and useMatrices false, every strip is packed into submesh 0
        // with its vertices unchanged. The strips are destroyed afterwards because their data has
        // been copied into rt.
        CombineInstance[] combine = new CombineInstance[outlines.Count];

        for (int i = 0; i < outlines.Count; i++)
        {
            combine[i].mesh = outlines[i];
            combine[i].subMeshIndex = 0;
        }

        rt.CombineMeshes(combine, true, false);
        rt.RecalculateBounds();

        foreach (Mesh outline in outlines)
        {
            DestroyImmediate(outline);
        }

        return rt;
    }

    /// <summary>
    /// Labels the cells in two passes, in list order. Each Exist cell takes the smallest label
    /// among its visited neighbours (below and left, plus below-left and below-right when dir8 is
    /// set) or else a new label, and labels that meet are recorded as equivalent in base_label. The
    /// sets are then merged, and each labelled cell takes its set's minimum. Returns the largest
    /// final label, not the number of components.
    /// </summary>
    private static int ConnectedComponentLabeling(ListMeshInfo data, bool dir8 = true)
    {
        Dictionary<int, List<int>> base_label = new Dictionary<int, List<int>>();
        int label_cnt = 1;
        foreach (var info in data)
        {
            if (!info.Exist)
            {
                continue;
            }

            int label;
            List<int> basis = new List<int>();
            MeshInfo tmp = data[info.x, info.y - 1];

            if (tmp != null && tmp.Label != 0)
            {
                basis.Add(tmp.Label);
            }

            tmp = data[info.x - 1, info.y];

            if (tmp != null && tmp.Label != 0)
            {
                basis.Add(tmp.Label);
            }

            tmp = data[info.x + 1, info.y - 1];

            if (tmp != null && dir8 && tmp.Label != 0)
            {
                basis.Add(tmp.Label);
            }

            tmp = data[info.x - 1, info.y - 1];

            if (tmp != null && dir8 && tmp.Label != 0)
            {
                basis.Add(tmp.Label);
            }

            if (basis.Count == 0)
            {
                label = label_cnt;
                base_label.Add(label, new List<int> { label });
                label_cnt++;
            }
            else
            {
                label = basis.Min();
                foreach (var item in basis)
                {
                    // Each label in basis absorbs the whole basis. For example, a cell with label
                    // 2 below it and label 1 to its left takes label 1, and sets 1 and 2 both
                    // become {1,2}.
                    base_label[item] = base_label[item].Union(basis).ToList();
                }
            }
            info.Label = label;
        }

        // Spreads each set into its members' sets, so labels linked through a shared label pick up
        // each other.
        foreach (var item in base_label)
        {
            foreach (var bl in base_label[item.Key])
            {
                if (item.Key != bl)
                {
                    List<int> tmp = base_label[bl].Union(base_label[item.Key]).ToList();
                    base_label[bl].Clear();
                    base_label[bl].AddRange(tmp);
                }
            }
        }

        int curLabelCount = 0;

        foreach (var item in data)
        {
            if (item.Label == 0)
            {
                continue;
            }

            item.Label = base_label[item.Label].Min();

            if (item.Label > curLabelCount)
            {
                curLabelCount = item.Label;
            }
        }

        return curLabelCount;
    }

    /// <summary>
    /// Encodes the 2x2 block whose lower-left cell is (x,y). Bit 1 is (x,y), 2 is (x+1,y), 4 is
    /// (x+1,y+1) and 8 is (x,y+1); each bit is set when that cell has the label. Only the
    /// upper-right cell labelled gives 4; all four labelled gives 15.
    /// </summary>
    private static int CheckMarchingSquare(ListMeshInfo data, int x, int y, int label)
    {
        int direction = 0;

        if (data[x, y] != null && data[x, y].Label == label)
        {
            direction++;
        }

        if (data[x + 1, y] != null && data[x + 1, y].Label == label)
        {
            direction += 2;
        }

        if (data[x + 1, y + 1] != null && data[x + 1, y + 1].Label == label)
        {
            direction += 4;
        }

        if (data[x, y + 1] != null && data[x, y + 1].Label == label)
        {
            direction += 8;
        }

        return direction;
    }

    /// <summary>
    /// Traces the boundary of one label, walking block by block from the block just below-left of
    /// its first cell. Returns a closed loop whose last point equals the first, or null if the label
    /// is absent or the start block is empty or full.
    /// </summary>
    private static Point[] DetectingMarchingSquares(ListMeshInfo data, int label)
    {
        MeshInfo first = data.Find(r => r.Label == label);

        if (first == null)
        {
            return null;
        }

        // The first match is the leftmost cell of the lowest labelled row. The block one cell down
        // and to the left therefore holds it only in its upper-right corner, so the walk starts at
        // value 4 and moves right.
        Point pos = new Point();
        pos.x = first.x;
        pos.y = first.y;
        pos.x -= 1;
        pos.y -= 1;

        int firstX = pos.x;
        int firstY = pos.y;

        int first_direction = CheckMarchingSquare(data, pos.x, pos.y, label);

        if (first_direction == 0 || first_direction == 15)
        {
            return null;
        }

        List<Point> pos_list = new List<Point>();
        pos_list.Add(pos);

        int prev_direction = -1;
        do
        {
            pos = new Point { x = pos.x, y = pos.y };
            int direction = -1;
            // Moves are 0 up, 1 right, 2 down and 3 left. The diagonal values 5 and 10 are
            // resolved from the previous move: 5 continues right after moving up and goes left
            // otherwise. Values 0 and 15 have no edge to follow, so the trace returns null.
            switch (CheckMarchingSquare(data, pos.x, pos.y, label))
            {
                case 8:
                case 9:
                case 11:
                    direction = 0;
                    break;
                case 4:
                case 12:
                case 13:
                    direction = 1;
                    break;
                case 2:
                case 6:
                case 14:
                    direction = 2;
                    break;
                case 1:
                case 3:
                case 7:
                    direction = 3;
                    break;
                case 5:
                    direction = (prev_direction == 0) ? 1 : 3;
                    break;
                case 10:
                    direction = (prev_direction == 3) ? 0 : 2;
                    break;
                default:
                    return null;
            }

            switch (direction)
            {
                case 0:
                    pos.y += 1;
                    break;
                case 1:
                    pos.x += 1;
                    break;
                case 2:
                    pos.y -= 1;
                    break;
                case 3:
                    pos.x -= 1;
                    break;
                default:
                    break;
            }

            pos_list.Add(pos);
            prev_direction = direction;
        } while (firstX != pos.x || firstY != pos.y);

        return pos_list.ToArray();
    }

    /// <summary>
    /// Replaces each near-right-angle corner of a closed loop (absolute dot product under 0.1) with
    /// three points. Straight-through points, where the dot product is about -1, are kept as they
    /// are. The last point must repeat the first. For example, a corner at the origin between
    /// (-1,0) and (0,1) with radius r becomes (-r,0), (-0.3r,0.3r) and (0,r).
    /// </summary>
    private static List<Vector3> MakeRound(List<Vector3> vec, float radius)
    {
        List<Vector3> result = new List<Vector3>();
        for (int i = 0; i < vec.Count; i++)
        {
            int before, after;

            // Because the last point repeats the first, point 0 takes Count-2 as its previous
            // neighbour. The last point is replaced by a copy of the first output point, so the
            // result closes again even when that corner was expanded.
            if (i == 0)
            {
                before = vec.Count - 2;
                after = 1;
            }
            else if (i == vec.Count - 1)
            {
                before = i - 1;
                after = 1;
                result.Add(result[0]);
                continue;
            }
            else
            {
                before = i - 1;
                after = i + 1;
            }

            Vector3 before_dir = (vec[before] - vec[i]).normalized;
            Vector3 after_dir = (vec[after] - vec[i]).normalized;
            float dot = Vector3.Dot(before_dir, after_dir);

            if (Mathf.Abs(dot) < 0.1f)
            {
                result.Add(vec[i] + before_dir * radius);
                result.Add(vec[i] + (before_dir + after_dir) * radius * 0.3f);
                result.Add(vec[i] + after_dir * radius);
            }
            else
            {
                result.Add(vec[i]);
            }
        }

        return result;
    }

    /// <summary>
    /// Builds two vertices per point and two triangles per segment, so N points give 2N vertices
    /// and 2(N-1) triangles. With closed set, the input must end with a copy of its first point.
    /// The first point then blends in the last segment's normal, and the last point uses pos[1] as
    /// its next point, so the seam is joined like any other corner.
    /// </summary>
    public static Mesh CreateLineMesh(Vector3[] pos, float lineWidth, float uvScale, bool flipY, bool closed, LineOffset Loffset = LineOffset.Centered)
    {
        int length = pos.Length;
        int[] tris = new int[(length * 2 - 2) * 3];

        // For three points this yields (0,1,2), (1,3,2) and (2,3,4), (3,5,4).
        for (int i = 0, n = 0; i < length * 2 - 3; i += 2, n++)
        {
            tris[i * 3] = n * 2;
            tris[i * 3 + 1] = n * 2 + 1;
            tris[i * 3 + 2] = n * 2 + 2;
            tris[i * 3 + 3] = n * 2 + 1;
            tris[i * 3 + 4] = n * 2 + 3;
            tris[i * 3 + 5] = n * 2 + 2;
        }

        float[] lengths = new float[length];
        float distance = 0;

        for (int i = 1; i < pos.Length; i++)
        {
            distance += (pos[i - 1] - pos[i]).magnitude;
            lengths[i] = distance;
        }

        // u runs from 0 up to the total length rounded to a whole number, times uvScale. A length
        // of 2.4 with uvScale 3 ends at 6; a length under 0.5 makes every u 0.
        float uvScaleAdjusted = (int)(distance + 0.5f) * uvScale;

        for (int i = 0; i < pos.Length; i++)
        {
            lengths[i] = lengths[i] * uvScaleAdjusted / distance;
        }

        Vector3[] vertices = new Vector3[length * 2];
        Vector2[] uvs = new Vector2[length * 2];

        Vector3 lastV = Vector3.zero;
        Vector3 lookVec = Vector3.back;

        if (closed)
        {
            Vector3 diff1 = pos[pos.Length - 1] - pos[pos.Length - 2];
            lastV = Vector3.Cross(diff1, lookVec).normalized;
        }

        for (int i = 0, n = pos.Length; i < n; i++)
        {
            Vector3 p = pos[i];
            Vector3 nextP = i != n - 1 ? pos[i + 1] : pos[1];

            Vector3 diff = nextP - p;
            // Crossing with Vector3.back gives the left-hand normal in the XY plane: a segment
            // along +x yields +y.
            Vector3 v = Vector3.Cross(diff, lookVec).normalized;

            Vector3 offsetV = Vector3.zero;

            // N averages the incoming and outgoing normals, and dividing by the sine of its angle
            // to the segment keeps the strip width constant. At a right-angle turn the angle is 45
            // degrees and the offset grows by about 1.41. Only Centered applies this scale.
            Vector3 N = (lastV + v).normalized;
            float angle = Vector3.Angle(diff, N);
            float sin = Mathf.Sin(Mathf.Deg2Rad * angle);
            float widthScale = 1 / sin;

            switch (Loffset)
            {
                case LineOffset.Centered:
                    offsetV = (lastV + v).normalized * lineWidth * 0.5f * widthScale;
                    vertices[i * 2] = p - offsetV;
                    vertices[i * 2 + 1] = p + offsetV;
                    break;
                case LineOffset.Inner:
                    offsetV = (lastV + v).normalized * lineWidth;
                    vertices[i * 2] = p - offsetV;
                    vertices[i * 2 + 1] = p;
                    break;
                case LineOffset.Outer:
                    offsetV = (lastV + v).normalized * lineWidth;
                    vertices[i * 2] = p;
                    vertices[i * 2 + 1] = p + offsetV;
                    break;
            }

            if (!flipY)
            {
                uvs[i * 2] = new Vector2(lengths[i], 0);
                uvs[i * 2 + 1] = new Vector2(lengths[i], 1);
            }
            else
            {
                uvs[i * 2] = new Vector2(lengths[i], 1);
                uvs[i * 2 + 1] = new Vector2(lengths[i], 0);
            }

            lastV = v;
        }

        Mesh mesh = new Mesh();
        mesh.vertices = vertices;
        mesh.uv = uvs;
        mesh.SetTriangles(tris, 0);
        mesh.RecalculateBounds();
        return mesh;
    }
}
