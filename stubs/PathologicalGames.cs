// Stand-in for PathologicalGames (the pooling library): AICarsSpawner imports the namespace and uses
// nothing from it.
namespace PathologicalGames { }
