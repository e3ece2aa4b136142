/*
 * Each test drives the one shared game from Game by calling Game.Run, which steps 1/30 s frames
 * and fails on any error logged since the previous call, and then reads live objects found in the
 * scene. The game, its clock and its audio carry over from test to test, so a test starts from
 * whatever earlier tests left, and tests remove objects they add. Source is the lookup of audio
 * sources by clip name, and RuleTests uses it too.
 */
using System;
using System.Collections;
using RenvaTra.ProgrammableResource;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// Music and sounds, timeline sequences and scene helpers in the booted game (see Game), on its live objects.
public class GameTests
{
	/// <summary>
	/// Returns the first source whose clip has this name, or null when none has; sources without a
	/// clip are skipped.
	/// </summary>
	public static AudioSource Source(string pClip)
	{
		return Array.Find(Object.FindObjectsOfType<AudioSource>(), p => p.clip != null && p.clip.name == pClip);
	}

	[Fact]
	public void MusicLoopsFromItsIntroIntoItsAmbientPartAndSoundsFadeThroughAudioFade()
	{
		// Brings the shared clock to at least 18 s, or runs nothing if earlier tests already
		// passed that point.
		Game.Run(Math.Max(0, 18 - Time.time));
		AudioSource music = Source("Music");
		Assert.True(music.isPlaying && music.loop && Source("Winning").isPlaying);
		Object.FindObjectOfType<MusicHandlerInstance>().Music.QueueState(MusicHandler.MusicState.Winning);
		float low = float.MaxValue, high = 0;
		// 1200 frames of 1/30 s make 40 s, which is longer than the 37.5 s between the two bounds
		// below, so the playhead has to wrap at least once while it is sampled.
		for (int i = 0; i < 1200; i++)
		{
			Game.Run(Game.FRAME);
			low = Math.Min(low, music.time);
			high = Math.Max(high, music.time);
		}
		// The least time seen is 660380 / 44100 ≈ 14.97 s (within a frame) and the greatest is
		// 2313027 / 44100 ≈ 52.45 s, so after the end the music goes back to 14.97 s, not to 0.
		Assert.InRange(low, 660380 / 44100f, 660380 / 44100f + Game.FRAME);
		Assert.InRange(high, 2313027 / 44100f - Game.FRAME, 2313027 / 44100f);

		GameAudio.AudienceState(GameAudio.VolumeState.MAX);
		AudioSource audience = Source("Audience");
		// One second into the fade up the volume is between 0.4 and 0.6, and after 2.1 s in all it
		// is exactly 1; fading off reaches 0 but leaves the looping source playing.
		Game.Run(1);
		Assert.InRange(audience.volume, 0.4f, 0.6f);
		Game.Run(1.1f);
		Assert.Equal(1f, audience.volume);
		GameAudio.AudienceState(GameAudio.VolumeState.OFF);
		Game.Run(2.1f);
		Assert.Equal(0f, audience.volume);
		Assert.True(audience.isPlaying && audience.loop);

		GameAudio.Cheering();
		Assert.True(Source("Cheering").isPlaying);
		Game.Run(1.1f);
		Assert.False(Source("Cheering").isPlaying);
	}

	[Fact]
	public void CoverUpViewFadesInAndOutThroughItsSequence()
	{
		Game.Run(0);
		ViewManager manager = Object.FindObjectOfType<ViewManager>();
		CoverUpView cover = manager.GetView<CoverUpView>();
		bool shown = false, hidden = false;
		cover.TransitionIn(() => shown = true);
		tk2dBaseSprite sprite = cover.GetComponentInChildren<tk2dBaseSprite>();
		// At 0.15 s the manager reports a transition and the cover is half opaque; by 0.35 s the
		// callback has run and the sprite is solid black.
		Game.Run(0.15f);
		Assert.True(manager.IsInTransition());
		Assert.InRange(sprite.color.a, 0.3f, 0.7f);
		Game.Run(0.2f);
		Assert.True(shown);
		Assert.Equal(Color.black, sprite.color);
		Assert.Equal(View.State.SHOWING, cover.state);
		cover.TransitionOut(() => hidden = true);
		Game.Run(0.15f);
		Assert.InRange(sprite.color.a, 0.3f, 0.7f);
		Game.Run(0.2f);
		Assert.True(hidden);
		Assert.Equal(Color.clear, sprite.color);
		Assert.False(cover.gameObject.activeSelf || manager.IsInTransition());
	}

	[Fact]
	public void TheAdBoardScrollsAndTheSceneHelpersBlendWalkRunAndApplyIcons()
	{
		Game.Run(0);
		AnimatedUVs board = Object.FindObjectOfType<AnimatedUVs>();
		Material material = board.GetComponent<Renderer>().materials[board.materialIndex];
		float offset = material.GetTextureOffset(board.textureName).x;
		Game.Run(1);
		Assert.InRange(material.GetTextureOffset(board.textureName).x - offset, 0.95f, 1.05f);

		// The blender is on an inactive object, so each assignment to blend writes the target
		// colour at once, with no Awake and no frame; 0.25 gives green 0.25, and 2 is clamped to
		// 1, which gives B's white.
		MaterialBlender blender = Game.Inactive<MaterialBlender>("Blender", Vector3.zero);
		blender.targetMaterial = new Material(string.Empty);
		blender.sourceMaterialA = new Material(string.Empty);
		blender.sourceMaterialB = new Material(string.Empty);
		blender.sourceMaterialA.SetColor("_Color", Color.black);
		blender.sourceMaterialB.SetColor("_Color", Color.white);
		blender.blend = 0.25f;
		Assert.Equal(0.25f, blender.targetMaterial.GetColor("_Color").g, 3);
		blender.blend = 2;
		Assert.Equal(1f, blender.blend);
		Assert.Equal(Color.white, blender.targetMaterial.GetColor("_Color"));

		MovePath path = new GameObject("Path").AddComponent<MovePath>();
		for (int i = 0; i < 3; i++)
		{
			Scenes.Make("Node", path.transform, Vector3.right * i).AddComponent<MovePathNode>();
		}
		Game.Run(Game.FRAME);
		string walked = string.Empty;
		for (int i = 0; i < 5; i++)
		{
			path.Next();
			walked += path.currentPosition.x;
		}
		// The path walks 1, 2, 1, 0, 1, turning back at each end instead of jumping to the first
		// node.
		Assert.Equal("12101", walked);
		Object.Destroy(path.gameObject);

		int steps = 0;
		IEnumerator Work()
		{
			steps++;
			yield return null;
			steps++;
		}
		// The coroutine runs up to its first yield inside StartCoroutine, so steps is already 1;
		// the rest runs on a later frame, after which no CoroutineInstance is left in the scene.
		CoroutineHandler.StartCoroutine(Work());
		Assert.Equal(1, steps);
		Game.Run(2 * Game.FRAME);
		Assert.Equal(2, steps);
		Assert.Null(Object.FindObjectOfType<CoroutineInstance>());

		tk2dSprite flag = Game.Inactive<tk2dSprite>("Flag", Vector3.zero);
		PRDatabase.GetFirstAttribute<TeamSettings>(p => p.name == "mex").flagSprite.Apply(flag);
		Assert.Equal("mex", flag.CurrentSprite.name);
	}
}
