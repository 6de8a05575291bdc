using Xunit;

// The program keeps its state in statics (settings, cards, logs), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
