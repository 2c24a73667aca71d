/*
 * Checks that a Tweak shows only its detector's answer: Refresh raises PropertyChanged for
 * IsEnabled and StatusText only when that answer changes, a throwing detector reads as off, and
 * Apply or Revert leave the shown state alone until the next Refresh.
 */
using System;
using System.Collections.Generic;
using CyreMex.Models;
using Xunit;

namespace Tweaks.Tests;

public class TweakTests
{
    /// <summary>
    /// Supplies no-op apply and revert actions when none are given.
    /// </summary>
    private static Tweak Make(Func<bool> detect, Action? apply = null, Action? revert = null) =>
        new("id", "Category", "Title", "Description", detect, apply ?? (() => { }), revert ?? (() => { }));

    [Fact]
    public void RefreshShowsTheDetectorsAnswerAndAnnouncesOnlyChanges()
    {
        var on = false;
        var tweak = Make(() => on);
        var raised = new List<string?>();
        tweak.PropertyChanged += (_, e) => raised.Add(e.PropertyName);

        tweak.Refresh();
        Assert.Equal("Off", tweak.StatusText);
        // Off matches the initial state, so nothing is raised.
        Assert.Empty(raised);

        on = true;
        tweak.Refresh();
        Assert.True(tweak.IsEnabled);
        Assert.Equal("Active", tweak.StatusText);
        Assert.Equal(new[] { "IsEnabled", "StatusText" }, raised);

        tweak.Refresh();
        // The same answer again raises no new events.
        Assert.Equal(2, raised.Count);
    }

    [Fact]
    public void DetectorThatThrowsCountsAsOff()
    {
        var fail = false;
        // Starts on, so the later throw must flip the state back to off.
        var tweak = Make(() => fail ? throw new InvalidOperationException() : true);
        tweak.Refresh();
        fail = true;
        tweak.Refresh();
        Assert.False(tweak.IsEnabled);
        Assert.Equal("Off", tweak.StatusText);
    }

    [Fact]
    public void ApplyAndRevertRunTheirActionsAndLeaveStateUntilRefresh()
    {
        var on = false;
        var tweak = Make(() => on, () => on = true, () => on = false);
        var raised = 0;
        tweak.PropertyChanged += (_, _) => raised++;

        tweak.Apply();
        Assert.True(on);
        Assert.False(tweak.IsEnabled);
        tweak.Refresh();
        Assert.True(tweak.IsEnabled);

        tweak.Revert();
        Assert.False(on);
        Assert.True(tweak.IsEnabled);
        // Both events come from the Refresh that turned it on; Apply and Revert raise none.
        Assert.Equal(2, raised);
    }
}
