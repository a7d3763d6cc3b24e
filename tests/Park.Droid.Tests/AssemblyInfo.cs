using Xunit;

// The app keeps its state in statics and on one device: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
