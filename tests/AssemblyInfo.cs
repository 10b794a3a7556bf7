using Xunit;

// The engine stand-in keeps one world: tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
