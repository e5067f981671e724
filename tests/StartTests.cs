using Xunit;
using UnityEngine;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartTests
{
    [Fact]
    public void intro_loads_the_main_scene()
    {
        CHost host = CHost.start();
        Assert.Equal("intro", SceneRunner.loaded_level);
        host.execute("wait 1");
        Assert.Equal("main", SceneRunner.loaded_level);
        Assert.StartsWith("scene main", host.execute("show"));
    }
}
