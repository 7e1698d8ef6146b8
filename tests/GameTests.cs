using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// The engine stand-in's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job of ../shared/JOBS.md, then the rules the jobs rest on; each starts in Level1 as
/// the example lays it out, runs frames and sends contacts as Unity would.
/// </summary>
public class GameTests
{
    public GameTests() => Scenes.Load("Level1");

    [Fact]
    public void Ads_ShowsAnAdEvery120Seconds()
    {
        int before = Advertisement.shown;
        Scenes.Run(119.9f);
        Assert.Equal(before, Advertisement.shown);
        Scenes.Run(0.2f);
        Assert.Equal(before + 1, Advertisement.shown);
    }
}
