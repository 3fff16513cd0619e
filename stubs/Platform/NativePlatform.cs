// Plain stand-in for the phone's native services (not a real store, ad or sign-in service): the
// store and its price labels, sign-in, leaderboards, links and shares, toasts, pop-up texts and
// the more-games count. Each prints what it is asked. The store answers unpaid: only a test's
// own call may set Paid.
using UnityEngine;

public static class NativePlatform
{
    public static bool Paid;
    public static bool SignedIn;
    public static long LastScore;
    public static string LastToast;
    public static int MoreGamesCount = 12;
    static string[] prices = { "$0.99", "$1.99", "$2.99", "$3.99" };

    public static string GetPrice(int index)
    {
        return index < prices.Length ? prices[index] : "";
    }

    public static bool Purchase(string product)
    {
        Debug.Log("[Store] purchase " + product + (Paid ? ": paid" : ": not paid"));
        return Paid;
    }

    public static void SignIn(bool signIn)
    {
        SignedIn = signIn;
        Debug.Log("[Platform] signed " + (signIn ? "in" : "out"));
    }

    public static void Show(string page)
    {
        Debug.Log("[Platform] shows " + page);
    }

    public static void SubmitScore(long score)
    {
        LastScore = score;
        Debug.Log("[Platform] score " + score);
    }

    public static bool Open(string link)
    {
        Debug.Log("[Platform] opens " + link + ": done");
        return true;
    }

    public static void Toast(string message)
    {
        LastToast = message;
        Debug.Log("[Toast] " + message);
    }

    public static string PopUpText(string page)
    {
        return page == "MoreGames" ? "" + MoreGamesCount : page + "?";
    }
}
