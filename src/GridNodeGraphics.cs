/*
 * The visual for a grid node: it shows a mark sprite that depends on the node type, shows the four
 * direction lines, and animates focus. Validation caches the sprites and the mark's original
 * scale, and Change uses that scale as its base. Focus starts a short lerp on a ChainReaction, and
 * Update advances it each frame.
 */
using UnityEngine;
using RenvaTra.ChainReaction;
using RenvaTra.ProgrammableValidation;
using Hello.Validation;

public class GridNodeGraphics:ValidatableMonoBehaviour {
	private const string SPRITE_MARK_DEFAULT = "game_default";
	private const string SPRITE_MARK_SHOOT = "game_shoot";
	private const string SPRITE_MARK_TOGGLE = "game_reverse";
	private const string SPRITE_MARK_PASS = "game_pass";
	
	private tk2dSprite _lineUp, _lineLeft, _lineRight, _lineDown, _markSprite;
	
	private Vector3 _markDefaultScale;
	private const float SCALE_MAX = 1.3f;
	private const float SCALE_TIME = 0.11f;
	
	public Color highlightColor = Color.cyan;
	
	private ChainReaction _chain = new ChainReaction();
	
	protected override void OnValidateComponent (ValidationResultHandler pResultHandler) {
		_lineUp = this.GetElement<tk2dSprite>("*/Lines/Up");
		_lineLeft = this.GetElement<tk2dSprite>("*/Lines/Left");
		_lineRight = this.GetElement<tk2dSprite>("*/Lines/Right");
		_lineDown = this.GetElement<tk2dSprite>("*/Lines/Down");
		
		_markSprite = this.GetElement<tk2dSprite>("*/Marks/Normal");
		_markDefaultScale = _markSprite.scale;
	}
	
	/// <summary>
	/// pNodeLines needs at least four entries, in the order up, left, right, down; each entry turns
	/// one line's renderer on or off.
	/// </summary>
	public void SetState (GridNode.NodeType pNodeType, bool[] pNodeLines) {
		
		switch (pNodeType) {
		case GridNode.NodeType.DEFAULT: default:
			_markSprite.SetSprite(SPRITE_MARK_DEFAULT);
			break;
		case GridNode.NodeType.SHOOT:
			_markSprite.SetSprite(SPRITE_MARK_SHOOT);
			break;
		case GridNode.NodeType.TOGGLE:
			_markSprite.SetSprite(SPRITE_MARK_TOGGLE);
			break;
		case GridNode.NodeType.PASS:
			_markSprite.SetSprite(SPRITE_MARK_PASS);
			break;
		}
		
		_lineUp.renderer.enabled = pNodeLines[0];
		_lineLeft.renderer.enabled = pNodeLines[1];
		_lineRight.renderer.enabled = pNodeLines[2];
		_lineDown.renderer.enabled = pNodeLines[3];
	}
	
	public void Focus(bool pEnabled) {
		if (pEnabled) {
			Change(0, 1);
		} else {
			Change(1, 0);
		}
	}
	
	/// <summary>
	/// The chain is cleared first, so a focus change replaces the previous animation instead of
	/// queuing behind it. Over 0.11 s the value moves from pFrom to pTo. At 1 the mark is 1.3 times
	/// its default scale and fully tinted with highlightColor; at 0 it is back to its default scale
	/// and white.
	/// </summary>
	public void Change(float pFrom, float pTo) {
		_chain.Clear();
		_chain.Add(new ChainReactionLerpEvent<float>(pFrom, pTo, SCALE_TIME, Mathf.Lerp, null) {
			OnChange = delegate(float pValue) {
				_markSprite.scale = Vector3.Lerp(_markDefaultScale, _markDefaultScale * SCALE_MAX, pValue);
				_markSprite.color = Color.Lerp(Color.white, highlightColor, pValue);
			}
		});
	}
	
	public void Lock (bool pValue) {
		// do nothing
	}
	
	/// <summary>
	/// The focus lerp only advances through this per-frame call.
	/// </summary>
	private void Update() {
		_chain.Update();
	}
}
