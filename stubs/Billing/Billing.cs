// Stand-in for the app store's billing service (can't be had here): a purchase answers unpaid;
// only a test's own call to AnswerPaid makes it answer paid.
using System;
using System.Collections.Generic;

public static class Billing
{
    private static bool paid;
    /// <summary>The product ids asked for, in order.</summary>
    public static readonly List<string> Requests = new List<string>();

    /// <summary>For tests only: makes the next purchases answer paid (or unpaid again).</summary>
    public static void AnswerPaid(bool answer) { paid = answer; }

    public static void Purchase(string productId, Action<bool> result)
    {
        Requests.Add(productId);
        result(paid);
    }
}
