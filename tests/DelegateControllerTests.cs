/*
 * Checks that OnOfferWallCredited hands the credited and total amounts to CreditedOWAction, and
 * that it drops the event without throwing once no handler is set.
 */
using Xunit;

public class DelegateControllerTests
{
    [Fact]
    public void PassesAnEventToTheHandlerSetAndDropsItWhenNoneIsSet()
    {
        var sdk = DelegateController.Instance;
        var credits = (0f, 0f);
        sdk.CreditedOWAction = (credited, total) => credits = (credited, total);
        sdk.OnOfferWallCredited(5f, 120f);
        Assert.Equal((5f, 120f), credits);

        sdk.CreditedOWAction = null;
        sdk.OnOfferWallCredited(1f, 2f);
        Assert.Equal((5f, 120f), credits);
    }
}
