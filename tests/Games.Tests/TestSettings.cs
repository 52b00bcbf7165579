using Xunit;

// The engine stand-in keeps global state (objects, time, PlayerPrefs), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
