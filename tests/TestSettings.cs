using Xunit;

// The example scenes share the engine stand-in's static state (the player shortcut, the string tables, the random
// generator), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
