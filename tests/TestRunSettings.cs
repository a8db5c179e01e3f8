// The tests run one after another: Mono's WinForms and COM interop crash the test host now and then when
// test classes run side by side.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
