using Xunit;

// The engine stand-in is one static scene, so no two tests may run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ZoneTests {
    [Fact]
    public void GetNeighbour_KeepsToTheNeighboursAndAvoidsTheExcludedZone() {
        Assert.Equal(4, new Zone(0, 0, 10, 10).GetNeighbour(4));

        Zone single = new Zone(0, 0, 10, 10);
        single.AddNeighbour(2);
        Assert.Equal(2, single.GetNeighbour(2));

        Zone several = new Zone(0, 0, 10, 10);
        several.AddNeighbour(1);
        several.AddNeighbour(2);
        several.AddNeighbour(3);
        for (int i = 0; i < 100; i++) {
            Assert.Contains(several.GetNeighbour(2), new[] { 1, 3 });
        }
    }
}
