using UnityEngine;
using Xunit;

public class PlayerTests : SceneTest
{
    [Fact]
    public void HealthPackHealsThePlayerAndGoes()
    {
        var health = Player();
        health.CurHealth = 50;
        var pack = Obj("Pack", new Vector3(5, 0, 0));
        pack.AddComponent<HealthPack>();
        Box(pack, true);
        var crate = Box(Obj("Crate", new Vector3(9, 0, 0)));
        Step();
        crate.transform.position = pack.transform.position;
        Step();
        Assert.Equal(50, health.CurHealth);
        health.transform.position = pack.transform.position;
        Step();
        Assert.Equal(70, health.CurHealth);
        Assert.False(pack);
    }
}
