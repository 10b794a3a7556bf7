using System;
using System.Linq;
using TordeRel.Math;
using UnityEngine;
using Xunit;

public class UtilityTests
{
	[Fact]
	public void ProbabilityListDrawsEachElementOnceAndSkipsZeroProbability()
	{
		var list = new ProbabilityList<string>();
		list.Add("wood", 1);
		list.Add("steel", 3);
		list.Add("never", 0);
		Assert.Equal(4, list.probabilityValueSum);
		Assert.Equal(0.25, list[0].normalizedProbability);
		Assert.Equal(1.0, list[1].summedProbability);

		string[] two = list.GetRandomElements(2);
		Assert.Equal(new[] { "steel", "wood" }, two.OrderBy(s => s).ToArray());
		Assert.Null(list.GetRandomElements(4));
		for (int i = 0; i < 50; i++)
			Assert.NotEqual("never", list.GetRandomElement());
		Assert.True(list.Remove(d => d.data == "steel"));
		Assert.Equal(1, list.probabilityValueSum);
		list[0].probability = 0;
		list[1].probability = 2;
		Assert.Equal(2, list[1].probability);
		Assert.Equal(2, list.probabilityValueSum);
		Assert.Equal("never", list.GetRandomElement());
	}

	[Fact]
	public void StatisticsAndRandomRanges()
	{
		Assert.Equal(120, Statistics.Factorial(5));
		Assert.Equal(10, Statistics.Combination(5, 2));
		Assert.Equal(0.375, Statistics.BinomialProbability(3, 1, 0.5), 6);
		Assert.Equal(155117520, Statistics.Combination(30, 15));
		Assert.Equal(155117520 / System.Math.Pow(2, 30), Statistics.BinomialProbability(30, 15, 0.5), 9);
		for (int i = 0; i < 20; i++)
		{
			Assert.InRange(RandomGenerator.Range(2, 5), 2, 4);
			Assert.InRange(RandomGenerator.Range(-1.0, 1.0), -1.0, 1.0);
		}
		Assert.Equal(RandomHelper.RandomRangeWithSeed(42, 0, 10), RandomHelper.RandomRangeWithSeed(42, 0, 10));
		// a seeded draw leaves the global generator going on, not starting over
		UnityExtensions.RandomRangeWithSeed(42, 0f, 1f);
		float next = UnityEngine.Random.Range(0f, 1f);
		UnityExtensions.RandomRangeWithSeed(42, 0f, 1f);
		Assert.NotEqual(next, UnityEngine.Random.Range(0f, 1f));
		RandomHelper.RandomRangeWithSeed(42, 0f, 1f);
		next = UnityEngine.Random.Range(0f, 1f);
		RandomHelper.RandomRangeWithSeed(42, 0f, 1f);
		Assert.NotEqual(next, UnityEngine.Random.Range(0f, 1f));
	}

	[Fact]
	public void TimerTriggersAtItsDurationAndRefusesBadValues()
	{
		var timer = new Timer(1f);
		timer.Update(5f);
		Assert.False(timer.IsTriggered());
		timer.Start();
		timer.Update(0.6f);
		Assert.Equal(0.6f, timer.Progress(), 3);
		timer.Update(0.6f);
		Assert.True(timer.IsTriggered());
		Assert.False(timer.IsActive());
		timer.Stop();
		Assert.Equal(0f, timer.passedDuration);
		timer.Start();
		Assert.Throws<ArgumentOutOfRangeException>(() => timer.Update(-1f));
		Assert.Throws<ArgumentOutOfRangeException>(() => new Timer(0f));
	}

	[Fact]
	public void NumberAndVectorHelpers()
	{
		Assert.Equal(1.5f, NumberHelper.Round(1.4f, 0.5f));
		Assert.Equal(2f, NumberHelper.Ceil(1.1f, 1f));
		Assert.Equal(3f, NumberHelper.Parse("x", 3f));
		Assert.True(3.IsOdd());
		Assert.True(new Vector2(1, 1).IsInsideAxisAlignedRectangle(Vector2.zero, new Vector2(2, 2)));
		Assert.True(new Vector2(1, 1).Rotate(90).Approximates(new Vector2(-1, 1)));
		Assert.True(Vector2Helper.FasterLineSegmentIntersection(new Vector2(0, 0), new Vector2(2, 2), new Vector2(0, 2), new Vector2(2, 0)));
		Assert.False(Vector2Helper.FasterLineSegmentIntersection(new Vector2(0, 0), new Vector2(1, 1), new Vector2(0, 2), new Vector2(2, 3)));
		Assert.Equal(1f, Vector2Helper.DistanceFromLineSegment(Vector2.zero, new Vector2(2, 0), new Vector2(1, 1)), 4);
		Assert.Equal(5f, Vector2Helper.DistanceFromLineSegment(Vector2.zero, new Vector2(2, 0), new Vector2(5, 4)), 4);
		Assert.Equal(3f, Vector3Helper.GetMaximumAbsoluteComponent(new Vector3(1, -3, 2)));
		Assert.Equal(new Vector2(1, 2), new Vector3(1, 2, 3).XY());
		Assert.Equal(7, Identifier.ExtractNumberFromIdentifier("Region7"));
	}
}
