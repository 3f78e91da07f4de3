using Xunit;

// The game keeps static state, as it does in Unity: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
