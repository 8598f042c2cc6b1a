using Xunit;

// The view models read the model through the static AppModel, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
