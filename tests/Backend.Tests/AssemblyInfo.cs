using Xunit;

// The tests share process-wide state (Calcium's Dependency, LocalizationManager), so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
