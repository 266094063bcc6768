using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The track manager. It lays the track a few tiles ahead of the runner from the current tile
/// fields, which changeTiles swaps for each theme, moves the runner along it, takes the runner's
/// moves and ends the run at a tile met without its move.
/// </summary>
public class csTempleRun : MonoBehaviour {
	public GameObject m_ITile, m_ITileBroken, m_ITileBrokenHalf, m_ITile_ObstacleJump, m_ITile_ObstacleDuck, m_LTile;
	public GameObject m_Bridge_ITile, m_Bridge_ITileBroken, m_Bridge_ITileBrokenHalf, m_Bridge_ITile_ObstacleJump, m_Bridge_ITile_ObstacleDuck, m_Bridge_LTile;
	public GameObject m_Bridge2Stone_ITile;
	public GameObject m_Arch, m_Tree, m_Rock1, m_Rock2, m_Rock3, m_Rock4, m_Ruin1, m_Ruin2, m_Column;
	public Texture m_LOGO;
	public int m_distanceRun, m_distanceRunBest, m_coinsCollected;
	public float m_speed = 10;
	public float m_tileLength = 10;
	// The first tiles are plain, and the track is always laid this many tiles ahead.
	public int m_tilesAhead = 6;
	// Stone and bridge stretches alternate every this many tiles.
	public int m_stretchLength = 8;

	// In the order of the tile fields above.
	private enum tile { plain, broken, brokenHalf, jump, duck, turn, joint }
	private enum move { none, jump, duck, turn }
	private List<tile> track = new List<tile>();
	// Each laid tile and the scenery piece beside it, oldest first.
	private Queue<GameObject> laid = new Queue<GameObject>();
	private changeTiles themes;
	private move nextMove;
	private int entered, cleared;
	private bool onBridge, dead;
	private float run;

	void Start () {
		themes = GetComponent<changeTiles>();
	}

	void Update () {
		if (dead)
			return;

		if (Input.GetKeyDown(KeyCode.UpArrow))
			nextMove = move.jump;
		if (Input.GetKeyDown(KeyCode.DownArrow))
			nextMove = move.duck;
		if (Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.RightArrow))
			nextMove = move.turn;

		// Scaled by Time.deltaTime, so the runner stands still before the tap, while paused and
		// after death.
		run += m_speed * Time.deltaTime;
		transform.position = new Vector3(0, 0, run);
		m_distanceRun = (int)run;

		while (track.Count <= entered + m_tilesAhead)
			Lay();
		while (!dead && run >= (entered + 1) * m_tileLength)
			Enter(track[++entered]);
		while (cleared < entered - 1) {
			Destroy(laid.Dequeue());
			Destroy(laid.Dequeue());
			cleared++;
		}
	}

	void Lay () {
		int i = track.Count;
		tile kind = tile.plain;
		if (i > 0 && i % m_stretchLength == 0) {
			onBridge = !onBridge;
			kind = tile.joint;
		}
		else if (i > m_tilesAhead && themes.hurdle && Random.Range(0, 3) == 0)
			kind = (tile)Random.Range((int)tile.broken, (int)tile.turn);
		else if (i > m_tilesAhead && Random.Range(0, 10) == 0)
			kind = tile.turn;
		track.Add(kind);

		GameObject[] tiles = onBridge
			? new GameObject[] { m_Bridge_ITile, m_Bridge_ITileBroken, m_Bridge_ITileBrokenHalf, m_Bridge_ITile_ObstacleJump, m_Bridge_ITile_ObstacleDuck, m_Bridge_LTile, m_Bridge2Stone_ITile }
			: new GameObject[] { m_ITile, m_ITileBroken, m_ITileBrokenHalf, m_ITile_ObstacleJump, m_ITile_ObstacleDuck, m_LTile, m_Bridge2Stone_ITile };
		GameObject[] scenery = { m_Arch, m_Tree, m_Rock1, m_Rock2, m_Rock3, m_Rock4, m_Ruin1, m_Ruin2, m_Column };
		Place(tiles[(int)kind], 0, i);
		Place(scenery[Random.Range(0, scenery.Length)], m_tileLength, i);
	}

	void Place (GameObject prefab, float x, int i) {
		GameObject g = (GameObject)Instantiate(prefab);
		g.transform.position = new Vector3(x, 0, i * m_tileLength);
		laid.Enqueue(g);
	}

	// The move pressed last counts for this tile, and is used up by it.
	void Enter (tile kind) {
		move needed = move.none;
		if (kind == tile.broken || kind == tile.jump)
			needed = move.jump;
		else if (kind == tile.duck)
			needed = move.duck;
		else if (kind == tile.turn)
			needed = move.turn;
		else if (kind == tile.plain)
			m_coinsCollected++;

		if (needed != move.none && needed != nextMove)
			End();
		nextMove = move.none;
	}

	void End () {
		dead = true;
		m_distanceRunBest = m_distanceRun;
		if (m_distanceRun > PlayerPrefs.GetInt("bestDistance"))
			PlayerPrefs.SetInt("bestDistance", m_distanceRun);
		PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + m_coinsCollected);
		themes.isDead = true;
	}
}
