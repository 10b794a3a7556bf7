// Tests of the plug-in stand-ins through the game's own callers.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class PluginCallerTests : PersistentDataTest
	{
		[Fact]
		public void TranslationReadsItsJsonText()
		{
			var translation = new TordeRel.Localization.Translation();
			translation.Update("{ \"English\": { \"LC_Play\": \"Play\", \"LC_Quote\": \"say \\\"hi\\\"\\n\\u00e4\" },\n \"Deutsch\": {\"LC_Play\":\"Spielen\"} }");
			Assert.Equal(new[] { "English", "Deutsch" }, translation.GetLanguages().ToArray());
			Assert.Equal("Spielen", translation.GetTranslation("Deutsch", "LC_Play"));
			Assert.Equal("say \"hi\"\n\u00e4", translation.GetTranslation("English", "LC_Quote"));
			Assert.Equal("LC_Missing", translation.GetTranslation("English", "LC_Missing"));
		}


		class ClickProbe : MonoBehaviour
		{
			public Vector2 clickedAt = -Vector2.one;
			public bool released;

			void OnClickableObjectClicked(Vector2 position) { clickedAt = position; }
			void OnClickableObjectUp() { released = true; }
		}

		[Fact]
		public void ClickableObjectGetsTheMouseAsFingerZero()
		{
			new GameObject("FingerGestures").AddComponent<OldFingerGestures.FingerGestures>();
			var cameraObject = new GameObject("GUICamera");
			cameraObject.tag = "GUICamera";
			cameraObject.transform.position = new Vector3(0, 0, -10);
			var camera = cameraObject.AddComponent<Camera>();
			camera.orthographic = true;
			camera.orthographicSize = 5;
			var box = new GameObject("Box");
			box.AddComponent<BoxCollider>();
			box.AddComponent<ClickableObject>();
			var probe = box.AddComponent<ClickProbe>();
			EngineHost.Step();

			Input.SetMousePosition(new Vector3(10, 10, 0));
			Input.SetMouseButton(0, true);
			EngineHost.Step();
			Input.SetMouseButton(0, false);
			EngineHost.Step();
			Assert.Equal(-Vector2.one, probe.clickedAt);

			Input.SetMousePosition(new Vector3(512, 384, 0));
			Input.SetMouseButton(0, true);
			EngineHost.Step();
			Assert.Equal(new Vector2(512, 384), probe.clickedAt);
			Assert.False(probe.released);
			Input.SetMouseButton(0, false);
			EngineHost.Step();
			Assert.True(probe.released);
		}

		[Fact]
		public void LabelCommitsItsFixedText()
		{
			var label = new GameObject("Label").AddComponent<tk2dTextMesh>();
			label.text = "Hello\n";
			label.gameObject.AddComponent<RemoveLastReturnSpaceOfLabels>();
			EngineHost.Step(2);
			Assert.Equal("Hello", label.displayedText);
			label.text = "A text longer than sixteen letters";
			label.Commit();
			Assert.Equal("A text longer th", label.displayedText);
		}

		[Fact]
		public void AnimatedSpriteIsDestroyedWhenItsClipCompletes()
		{
			var sprite = new GameObject("Explosion").AddComponent<tk2dAnimatedSprite>();
			var clip = new tk2dSpriteAnimationClip { name = "explode", fps = 10 };
			clip.frames = new[] { new tk2dSpriteAnimationFrame { spriteId = 3 }, new tk2dSpriteAnimationFrame { spriteId = 4 } };
			sprite.anim = new tk2dSpriteAnimation();
			sprite.anim.clips.Add(clip);
			sprite.gameObject.AddComponent<DestroyAfterAnimationCompleted>();
			EngineHost.Step();
			sprite.Play("explode");
			EngineHost.Step(9);
			Assert.True(sprite);
			Assert.Equal(4, sprite.spriteId);
			EngineHost.Step(5);
			Assert.False(sprite);
		}

		[Fact]
		public void WaterFollowsTheQualityLevel()
		{
			int level = QualitySettings.GetQualityLevel();
			QualitySettings.SetQualityLevel(1);
			var water = new GameObject("Water").AddComponent<WaterBase>();
			water.gameObject.AddComponent<AdjustWaterQuality>();
			QualitySettings.SetQualityLevel(level);
			Assert.Equal(WaterQuality.Low, water.waterQuality);
			Assert.False(water.edgeBlend);
		}
	}
}
