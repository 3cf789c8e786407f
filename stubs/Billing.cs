// Stand-in for the phone store's billing service (the MiPay SDK, outside code): the game asks it to charge
// a pay code. No payment can be made here: it prints the request and answers UNPAID. Only a test's own
// call sets Paid; no start command, setting or file does.
using UnityEngine;

public static class Billing
{
    /// <summary>Set only by a test's own call: then every request is answered paid.</summary>
    public static bool Paid;

    /// <summary>Asks to charge a pay code; prints the request and returns the answer (true when paid).</summary>
    public static bool Pay(string code, string price, string count)
    {
        Engine.Out("billing: pay " + code + " price " + price + " x" + count + " -> " + (Paid ? "PAID" : "UNPAID"));
        return Paid;
    }
}
