using Xunit;

// Application.Current, MessagingCenter and Device.* are one per process: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
