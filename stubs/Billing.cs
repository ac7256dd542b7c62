// Stand-in for the app store's billing service: every purchase comes back unpaid.
public class Billing
{
    public static Billing Instance = new();

    public virtual bool Purchase(string productId) => false;
}
