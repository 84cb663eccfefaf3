/*
 * Checks Bundle, a keyed store whose constructor takes its first key and value. Values of mixed
 * types read back through the getter of their type, and a repeated key, an absent key or the
 * getter of the wrong type throws.
 */
using System;
using System.Collections.Generic;
using Xunit;

public class BundleTests
{
    [Fact]
    public void ReadsMixedValuesBackTyped()
    {
        var bundle = new Bundle("name", "coins");
        bundle.addKey("count", 3);
        bundle.addKey("rate", 1.5f);
        bundle.addKey("on", true);
        Assert.Equal("coins", bundle.getValueStr("name"));
        Assert.Equal(3, bundle.getValueInt("count"));
        Assert.Equal(1.5f, bundle.getValueFlioat("rate"));
        Assert.True(bundle.getValueBool("on"));
    }

    [Fact]
    public void DuplicateKeyMissingKeyAndWrongTypeThrow()
    {
        var bundle = new Bundle("count", 3);
        Assert.Throws<ArgumentException>(() => bundle.addKey("count", 4));
        Assert.Throws<KeyNotFoundException>(() => bundle.getValueInt("rate"));
        // The int stored as 3 is not widened by getValueFlioat: the test expects an
        // InvalidCastException, not 3f.
        Assert.Throws<InvalidCastException>(() => bundle.getValueFlioat("count"));
    }
}
