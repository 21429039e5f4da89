/*
 * Animates a sprite-sheet decal by moving the material's texture offset and scale every frame.
 * Each physics step it also picks the decal: noShadow in the dead, wall-run, jump, boss, free-fall
 * and zip-line states, otherwise shadowRun.
 */
using UnityEngine;

public class PlayerShadow_anim : MonoBehaviour {
	
	public Texture2D shadowRun;
	public Texture2D shadowSlide;
	public Texture2D shadowJump;
	public Texture2D noShadow;
	Texture2D currentDecal;

	public int colCount = 4;
	public int rowCount = 4;	
	public int rowNumber;
	public int colNumber;
	public int totalCells = 4;
	public int fps = 10;
	Vector2 offset;
	
	void Update () {
		SetSpriteAnimation(colCount,rowCount,rowNumber,colNumber,totalCells,fps);
	}
	
	/// <summary>
	/// The frame is floor(time × fps) mod totalCells, laid out left to right and then top to
	/// bottom, and shifted by rowNumber and colNumber. With 4×4 cells, fps 10, totalCells 4 and
	/// time 0.35 s, frame 3 gives offset (0.75, 0.75), the last cell of the top row.
	/// </summary>
	void SetSpriteAnimation(int colCount ,int rowCount, int rowNumber, int colNumber,int totalCells, int fps)
	{
		int index = (int)(Time.time * fps);
		index = index % totalCells;
		
		float size1 = 1.0f / colCount;
		float size2 = 1.0f / rowCount;
		var size = new Vector2(size1, size2);
			
		var u = index % colCount;
		var v = index / colCount;
			
		float offsetx = (u + colNumber) * size.x;
		float offsety = (1.0f - size.y) - (v + rowNumber) * size.y;
		var offset = new Vector2(offsetx, offsety);
			
		renderer.material.SetTextureOffset ("_MainTex", offset);
		renderer.material.SetTextureScale  ("_MainTex", size);
	}

	void FixedUpdate(){
		// The decal chosen in the previous step is applied before the new choice, so a change
		// shows one physics step later.
		renderer.material.mainTexture=currentDecal;
		if(MonoSingleton<Player>.Instance.m_playerStates.IsInState("Dead")
			|| MonoSingleton<Player>.Instance.m_playerStates.IsInState("WallRun")
			|| MonoSingleton<Player>.Instance.m_playerStates.IsInState("Jump")
			|| MonoSingleton<GameLogic>.Instance.IsInState("BossBattle")			
			|| MonoSingleton<GameLogic>.Instance.IsInState("FreeFall")
			|| MonoSingleton<GameLogic>.Instance.IsInState("ZipLine")){
			currentDecal=noShadow;
		}else{
		currentDecal=shadowRun;
		}
		
	}
}
