/*
 * Tests the pooled visual effects by building each one from bare GameObjects, wiring its child
 * parts through public fields or reflection, calling SetInfo, Init or SetTextAni and stepping the
 * shared engine loop in 0.05 s frames. The tests check positions, line colours, particle frames
 * and piece scales at set times. Most of them then use Pooled to confirm that the effect ended by
 * parking itself, inactive, under the object pool rather than being destroyed or left in the
 * scene.
 */
using System.Collections.Generic;
using DigitalRuby.LightningBolt;
using UnityEngine;
using Xunit;
using Options = RainbowConvertEffect.EffectOptions;

public class EffectTests : SceneTest
{
	/// <summary>
	/// Pieces sit at y 1 and z 0, so expected positions such as (3, 1, -2) differ from a piece only
	/// where the effect adds its own offset or depth.
	/// </summary>
	private static GameObject Piece(string name, float x)
	{
		GameObject piece = new GameObject(name);
		piece.transform.position = new Vector3(x, 1f, 0f);
		return piece;
	}

	/// <summary>
	/// An effect counts as returned only when it is both inactive and re-parented under the pool;
	/// either condition alone fails the check.
	/// </summary>
	private static bool Pooled(Component effect)
	{
		return !effect.gameObject.activeSelf && effect.transform.parent == ObjectPool.Instance.transform;
	}

	[Fact]
	public void FollowEffect_SitsAtTargetPlusOffsetWhileTargetIsBelowY20()
	{
		GameObject target = Piece("target", 1f);
		FollowEffect effect = Add<FollowEffect>("follow");
		effect.Init(target, new Vector3(0f, 1f, -1f));
		Run(0.05f);
		AssertAt(new Vector3(1f, 2f, -1f), effect.transform.position);

		// Moving the target to y 20 must leave the effect at its last spot (1, 2, -1) instead of
		// (4, 21, -1), so following is expected to stop once the target reaches y 20.
		target.transform.position = new Vector3(4f, 20f, 0f);
		Run(0.05f);
		AssertAt(new Vector3(1f, 2f, -1f), effect.transform.position);
	}

	[Fact]
	public void GhostEffect_BoltsBetweenThePiecesWithThePointOnTheEndThenGoesBackToThePool()
	{
		GhostEffect effect = Add<GhostEffect>("ghost");
		effect.m_LightningBolt = Add<LightningBoltScript>("bolt", effect.transform);
		effect.m_Point = Add<ParticleSystem>("point", effect.transform);
		GameObject start = Piece("start", 0f);
		GameObject end = Piece("end", 2f);
		effect.SetInfo(start, end, 2f);

		Assert.Same(start, effect.m_LightningBolt.StartObject);
		Assert.Same(end, effect.m_LightningBolt.EndObject);
		Assert.True(effect.m_Point.isPlaying);
		// The end piece moves after SetInfo, so the point at (3, 1, -2) shows it tracks the end
		// piece each frame; pooling must happen between 0.5 s and 1 s.
		end.transform.position = new Vector3(3f, 1f, 0f);
		Run(0.5f);
		AssertAt(new Vector3(3f, 1f, -2f), effect.m_Point.transform.position);
		Assert.False(Pooled(effect));
		Run(0.5f);
		Assert.True(Pooled(effect));
	}

	[Fact]
	public void RainbowEffect_FadesTheLineFromStartToEndInAThirdOfASecond()
	{
		RainbowEffect effect = Add<RainbowEffect>("rainbow");
		effect.m_LightningBolt = Add<LightningBoltScript>("bolt", effect.transform);
		effect.m_LineRenderer = Add<LineRenderer>("line", effect.transform);
		effect.m_Point = Add<ParticleSystem>("point", effect.transform);
		effect.SetInfo(Piece("start", 0f), Piece("end", 2f), 2f);

		// The fade is linear over 1/3 s: after 0.1 s progress is 0.1 / 0.333 = 0.3, so the start
		// alpha is 1 - 0.3 = 0.7 and the end alpha 0.3; by 0.35 s both have passed their limits.
		Run(0.1f);
		Assert.Equal(0.7f, effect.m_LineRenderer.startColor.a, 3);
		Assert.Equal(0.3f, effect.m_LineRenderer.endColor.a, 3);
		Run(0.25f);
		Assert.True(effect.m_LineRenderer.startColor.a <= 0f);
		Assert.True(effect.m_LineRenderer.endColor.a >= 1f);
		Run(0.65f);
		Assert.True(Pooled(effect));
	}

	private static RainbowConvertEffect ConvertEffect()
	{
		RainbowConvertEffect effect = Add<RainbowConvertEffect>("convert");
		ParticleSystem world = Add<ParticleSystem>("world", effect.transform);
		// The module is a struct that proxies the particle system, so enabling it through this
		// local copy still changes the system; WorldModule is private, hence the reflection.
		ParticleSystem.TextureSheetAnimationModule sheet = world.textureSheetAnimation;
		sheet.enabled = true;
		Serialize(effect, "WorldModule", world);
		return effect;
	}

	[Fact]
	public void RainbowConvertEffect_MovesToTheEndPieceShakingBothThenPutsThemBack()
	{
		RainbowConvertEffect effect = ConvertEffect();
		GameObject start = Piece("start", 0f);
		GameObject end = Piece("end", 3f);
		bool completed = false;
		effect.SetInfo(start, end, 0.9f, ColorType.Green, new List<Options> { Options.Vibration_Start, Options.Vibration_End }, () => completed = true);

		// GetComponentInChildren finds the world child, because the effect root carries no
		// ParticleSystem of its own.
		ParticleSystem world = effect.GetComponentInChildren<ParticleSystem>();
		// Green selects a frame range starting at 2/6 of the sheet, while the random-colour test
		// below expects the whole 0 to 1 range.
		Assert.Equal(2f / 6f, world.textureSheetAnimation.startFrame.constantMin, 4);
		Assert.True(world.isPlaying);
		// The effect starts over the start piece at z -0.15 and, once complete, sits over the end
		// piece at z -0.5.
		AssertAt(new Vector3(0f, 1f, -0.15f), effect.transform.position);
		Run(0.8f);
		Assert.False(completed);
		// At 0.8 s, before the 0.9 s duration ends, the two vibration options have scaled both
		// pieces above 1 and pushed the end piece to x 2.95.
		Assert.True(start.transform.localScale.x > 1f && end.transform.localScale.x > 1f);
		Assert.Equal(2.95f, end.transform.position.x, 4);
		Run(0.1f);
		Assert.True(completed);
		AssertAt(new Vector3(3f, 1f, -0.5f), effect.transform.position);
		// 0.15 s after completion both pieces are back at x 0 and 3 with scale 1, and pooling
		// follows only after another 0.1 s, 1.15 s in total.
		Run(0.15f);
		Assert.Equal(new[] { 0f, 3f }, new[] { start.transform.position.x, end.transform.position.x });
		Assert.Equal(new[] { 1f, 1f }, new[] { start.transform.localScale.x, end.transform.localScale.x });
		Assert.False(Pooled(effect));
		Run(0.1f);
		Assert.True(Pooled(effect));
	}

	[Fact]
	public void RainbowConvertEffect_RandomColourUsesTheWholeSheetAndNoOptionsLeaveThePiecesStill()
	{
		RainbowConvertEffect effect = ConvertEffect();
		GameObject start = Piece("start", 0f);
		GameObject end = Piece("end", 3f);
		// Without a colour or options, no piece should move or scale at any point of the 1 s run.
		effect.SetInfo(start, end, 1f);

		ParticleSystem.MinMaxCurve frame = effect.GetComponentInChildren<ParticleSystem>().textureSheetAnimation.startFrame;
		Assert.Equal(0f, frame.constantMin);
		Assert.Equal(1f, frame.constantMax);
		Run(0.95f);
		Assert.Equal(1f, end.transform.localScale.x);
		Assert.Equal(3f, end.transform.position.x, 4);
	}

	[Fact]
	public void RainbowMoveEffect_MovesAfterATenthWithItsScaleTweenAndPutsTheEndPieceBack()
	{
		RainbowMoveEffect effect = Add<RainbowMoveEffect>("move");
		TweenScale tweenScale = effect.gameObject.AddComponent<TweenScale>();
		tweenScale.enabled = false;
		Serialize(effect, "tweenScale", tweenScale);
		GameObject start = Piece("start", 0f);
		GameObject end = Piece("end", 2f);
		effect.SetInfo(start, end, 0.9f);
		// The end piece is hidden and shrunk after SetInfo, so the test can see the effect itself
		// restore its visibility, scale and position.
		end.SetActive(false);
		end.transform.localScale = Vector3.one * 0.5f;

		// The first 0.1 s is a wait: the scale tween is switched on but the effect is still at x
		// 0.
		Run(0.1f);
		Assert.True(tweenScale.enabled);
		Assert.Equal(0f, effect.transform.position.x);
		Run(0.4f);
		Assert.InRange(effect.transform.position.x, 0.5f, 1.9f);
		Assert.True(end.transform.localScale.x > 0.5f);
		Run(0.4f);
		Assert.Equal(2f, end.transform.position.x, 4);
		Assert.Equal(1f, end.transform.localScale.x);
		Assert.True(end.activeSelf);
		// The end piece stays restored after the move, while the effect itself stays out of the
		// pool until 2.3 s in total.
		Run(0.15f);
		Assert.Equal(1f, end.transform.localScale.x);
		Assert.Equal(2f, end.transform.position.x, 4);
		Assert.False(Pooled(effect));
		Run(1.25f);
		Assert.True(Pooled(effect));
	}

	private static Text_Ani TextAni()
	{
		Text_Ani ani = Add<Text_Ani>("text");
		// Three sprites make index 1 the middle one and index 3 one past the end.
		for (int i = 0; i < 3; i++)
		{
			ani.text_spr.Add(Add<UISprite>("text" + i, ani.transform));
		}
		return ani;
	}

	[Fact]
	public void Text_Ani_ShowsOnlyTheChosenTextThenGoesBackToThePoolAfterTwoSeconds()
	{
		Text_Ani ani = TextAni();
		ani.SetTextAni(1);

		Assert.Equal(new[] { false, true, false }, ani.text_spr.ConvertAll(s => s.gameObject.activeSelf));
		// Run(1.95f) is 39 frames; the 40th frame, at 2.0 s, must pool the animation.
		Run(1.95f);
		Assert.False(Pooled(ani));
		Run(0.05f);
		Assert.True(Pooled(ani));
	}

	[Fact]
	public void Text_Ani_IndexOutOfRangeShowsNoText()
	{
		Text_Ani ani = TextAni();
		// Both one past the last index and a negative index must hide every sprite without
		// throwing.
		ani.SetTextAni(3);
		Assert.DoesNotContain(ani.text_spr, s => s.gameObject.activeSelf);
		ani.SetTextAni(-1);
		Assert.DoesNotContain(ani.text_spr, s => s.gameObject.activeSelf);
	}
}
