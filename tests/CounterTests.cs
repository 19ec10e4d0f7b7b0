/*
 * Checks the stat and achievement counters on their own, with no scene. A stat's Increment returns
 * the new value, and every change, whether from Increment or Set, is written to the console, which
 * the test captures. An achievement triggered twice stays achieved and keeps its trigger value.
 */
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class CounterTests
{
    [Fact]
    public void StatChangesAndLogsEachValue()
    {
        TextWriter console = System.Console.Out;
        StringWriter log = new StringWriter();
        System.Console.SetOut(log);

        BayoStat stat = new BayoStat("Kills", false);
        Assert.Equal(1, stat.Increment());
        stat.Set(10);
        stat.Increment();

        System.Console.SetOut(console);
        Assert.Equal(11, stat.m_Value);
        Assert.Equal(new[] { "Stat Kills = 1", "Stat Kills = 10", "Stat Kills = 11" },
            log.ToString().Split(System.Environment.NewLine, System.StringSplitOptions.RemoveEmptyEntries));
    }

    [Fact]
    public void AchievementIsMarkedOnceByTrigger()
    {
        BayoAchievement achievement = new BayoAchievement("Hunter", 0, 10);
        Assert.False(achievement.Achieved());

        achievement.Trigger();
        achievement.Trigger();

        Assert.True(achievement.Achieved());
        Assert.Equal(10, achievement.m_TriggerVal);
    }
}
