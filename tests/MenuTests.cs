using UnityEngine;
using Xunit;

public class MenuTests : Game
{
    [Fact]
    public void FirstRunWritesDefaultsOnce()
    {
        Boot();
        Assert.Equal("2Pistol", PlayerPrefs.GetString("weaponOne"));
        Assert.Equal("3Shotgun", PlayerPrefs.GetString("weaponTwo"));
        Assert.Equal(1, PlayerPrefs.GetInt("EW"));
        Assert.Equal(1, PlayerPrefs.GetInt("ForestEnvProgress"));
        Assert.Equal(3, PlayerPrefs.GetInt("GrenadeCounter"));
        Assert.Equal(1, PlayerPrefs.GetInt("sensivity"));
        Assert.Equal(1, PlayerPrefs.GetInt("v1.0"));
        PlayerPrefs.SetInt("GrenadeCounter", 0);
        Engine.Clear();
        Boot();
        Assert.Equal(0, PlayerPrefs.GetInt("GrenadeCounter"));
    }
}
