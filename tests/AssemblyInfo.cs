using Xunit;

// The WinForms tests share one display and Mono's static printer list: run them one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
