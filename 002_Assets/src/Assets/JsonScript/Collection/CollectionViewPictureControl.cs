/*
 * Draws one textured quad as a hand-built mesh and fades it through a single alpha byte. Init runs
 * once, guarded by m_pIfinit. It calls OnFill, which appends four vertices, UVs and colours sized
 * from drawingDimensions. It then calls SetRender, which copies m_pMaterial, attaches a
 * MeshRenderer and a MeshFilter where they are missing, and uploads the lists into the lazily made
 * mesh. After that, Update compares m_pAlpha with the last applied value and rewrites only the
 * vertex colours when it has changed.
 */
using System.Collections.Generic;
using UnityEngine;

public class CollectionViewPictureControl : MonoBehaviour
{
	// 이미지
	public bool m_pIfinit;
	public Material m_pMaterial;
	public Texture m_pMainTexture;
	public int m_pWidth;
	public int m_pHeight;
	Vector2 m_pPivot = new Vector2(0.5f, 0.5f);
	Rect m_pRect = new Rect(0f, 0f, 1f, 1f);
	List<Vector3> m_pVerts = new List<Vector3>();
	List<Vector2> m_pUvs = new List<Vector2>();
	List<Color32> m_pCols = new List<Color32>();
	byte m_pOldAlpha;
	public byte m_pAlpha;
	
	MeshRenderer m_pMeshRender;
	MeshFilter m_pFilter;
	int[] mIndices;
	
	// Use this for initialization
	void Start ()
	{
		Init();
	}

	// 초기화
	public void Init()
	{
		// The guard matters because OnFill appends rather than replaces, so a second fill would
		// leave eight entries in each list.
		if(m_pIfinit == true) return;
		m_pIfinit = true;
		OnFill();
		SetRender(m_pVerts, null, m_pUvs, m_pCols);
		m_pOldAlpha = m_pAlpha;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(m_pOldAlpha == m_pAlpha) return;
		m_pOldAlpha = m_pAlpha;
		m_pCols.Clear();
		Color32 col = Color.white;
		col.a = m_pAlpha;
		m_pCols.Add(col);
		m_pCols.Add(col);
		m_pCols.Add(col);
		m_pCols.Add(col);
		// Colours are pushed only once the mesh holds the four vertices from SetRender, so the
		// colour count always matches the vertex count.
		if(m_pMesh.vertices.Length == m_pCols.Count) m_pMesh.colors32 = m_pCols.ToArray();
	}

	// 사이즈 채움
	Vector4 drawingDimensions
	{
		get
		{
			float num = 0f;
			float num2 = 0f;
			float num3 = 0f;
			float num4 = 0f;
			Texture mainTexture = m_pMainTexture;
			Rect rect = (mainTexture != null) ? new Rect(0f, 0f, (float)mainTexture.width, (float)mainTexture.height) : new Rect(0f, 0f, (float)m_pWidth, (float)m_pHeight);
			Vector2 pivot = m_pPivot;
			int num5 = Mathf.RoundToInt(rect.width);
			int num6 = Mathf.RoundToInt(rect.height);
			// Odd sizes are rounded up to even before dividing. With the zero offsets, the left
			// and bottom edges sit at minus the pivot, and the result is scaled by m_pWidth and
			// m_pHeight. E.g. a 101x50 texture with width 200 and height 100 gives x -100, y -50,
			// z about 98.04 and w 50.
			float num7 = ((num5 & 1) != 0) ? (num5 + 1f) : ((float)num5);
			float num8 = ((num6 & 1) != 0) ? (num6 + 1f) : ((float)num6);
			Vector4 vector = new Vector4(num / num7, num2 / num8, (num5 - num3) / num7, (num6 - num4) / num8);
			vector.x -= pivot.x;
			vector.y -= pivot.y;
			vector.z -= pivot.x;
			vector.w -= pivot.y;
			vector.x *= m_pWidth;
			vector.y *= m_pHeight;
			vector.z *= m_pWidth;
			vector.w *= m_pHeight;
			return vector;
		}
	}

	// 초기화시에 이미지 출력용 쿼드 만들기
	public void OnFill()
	{
		Color32 col = Color.white;
		col.a = m_pAlpha;
		Vector4 dim = drawingDimensions;
		// Corners go bottom-left, top-left, top-right, bottom-right, in the same order as the UVs
		// below.
		m_pVerts.Add(new Vector3(dim.x, dim.y));
		m_pVerts.Add(new Vector3(dim.x, dim.w));
		m_pVerts.Add(new Vector3(dim.z, dim.w));
		m_pVerts.Add(new Vector3(dim.z, dim.y));
		m_pUvs.Add(new Vector2(m_pRect.xMin, m_pRect.yMin));
		m_pUvs.Add(new Vector2(m_pRect.xMin, m_pRect.yMax));
		m_pUvs.Add(new Vector2(m_pRect.xMax, m_pRect.yMax));
		m_pUvs.Add(new Vector2(m_pRect.xMax, m_pRect.yMin));
		m_pCols.Add(col);
		m_pCols.Add(col);
		m_pCols.Add(col);
		m_pCols.Add(col);
	}

	// 렌더 표시용 메쉬
	Mesh pMesh;
	Mesh m_pMesh
	{
		get
		{
			if(pMesh == null)
			{
				pMesh = new Mesh();
				// DontSave keeps this runtime mesh from being saved with the scene.
				pMesh.hideFlags = HideFlags.DontSave;
				pMesh.Clear();
			}
			return pMesh;
		}
	}

	// 렌더메쉬 출력하기
	public void SetRender(List<Vector3> verts, List<Vector3> norms, List<Vector2> uvs, List<Color32> cols)
	{
		int num = verts.Count;
		// Input is dropped silently unless it is a non-empty set of whole quads with exactly one
		// UV and one colour per vertex.
		if(num > 0 && num == uvs.Count && num == cols.Count && num % 4 == 0)
		{
			m_pMeshRender = gameObject.GetComponent<MeshRenderer>();
			if(m_pMeshRender == null)
			{
				m_pMeshRender = gameObject.AddComponent<MeshRenderer>();
			}
			
			// Each call makes a new material instance from m_pMaterial that carries
			// m_pMainTexture.
			Material mat = new Material(m_pMaterial);
			mat.mainTexture  = m_pMainTexture;
			m_pMeshRender.material = mat;

			if(m_pFilter == null)
			{
				m_pFilter = gameObject.GetComponent<MeshFilter>();
			}
			if(m_pFilter == null)
			{
				m_pFilter = gameObject.AddComponent<MeshFilter>();
			}
			// Each quad of four vertices needs six indices for its two triangles, so 4 vertices
			// give 6 indices, laid out as 0,1,2 and 2,3,0.
			int num2 = (num >> 1) * 3;
			mIndices = new int[num2];
			int num3 = 0;
			for(int i = 0; i < num; i += 4)
			{
				mIndices[num3++] = i;
				mIndices[num3++] = i + 1;
				mIndices[num3++] = i + 2;
				mIndices[num3++] = i + 2;
				mIndices[num3++] = i + 3;
				mIndices[num3++] = i;
			}
			m_pMesh.vertices = verts.ToArray();
			if(norms != null)
			{
				m_pMesh.normals = norms.ToArray();
			}
			m_pMesh.uv = uvs.ToArray();
			m_pMesh.colors32 = cols.ToArray();
			m_pMesh.triangles = mIndices;
			m_pMesh.RecalculateBounds();
			m_pFilter.mesh = m_pMesh;
		}
	}

	// 외부에서 텍스쳐 만들 경우
	public void SetTexture(Texture m_pValue)
	{
		// Init runs first so the renderer and its material exist before the texture is swapped.
		Init();
		if(renderer.material != null)
		{
			renderer.material.mainTexture = m_pValue;
		}
	}
}
