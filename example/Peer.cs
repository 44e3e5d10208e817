using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The `peer` command: what the one peer of the Play Games room does, handed to the stand-in.
/// `peer join [first] [CODE]` (CODE: the peer's national code, for its flag; none without), `peer invite`,
/// or a message: `peer dart X Y SCORE MULTIPLE` (board units, SCORE 255 a bust), `peer dart_type N`,
/// `peer ready`, `peer rematch`, `peer game_clear`, `peer game_over`, `peer left`.
/// </summary>
public static class Peer
{
    public const string HELP = "peer join [first] [CODE] | peer invite | peer dart X Y SCORE MULTIPLE | peer dart_type N | peer ready | rematch | game_clear | game_over | left";

    public static void Run(string[] w)
    {
        SocialManager room = SocialManager.Instance;
        SocialManager.Msg kind;
        if (w[1] == "join") room.OnPeerJoined(w.Contains("first"), w.Skip(2).LastOrDefault(a => a != "first"));
        else if (w[1] == "invite") room.OnInvitationReceived();
        else if (Enum.TryParse(w[1], true, out kind))
        {
            Vector3 pos = kind == SocialManager.Msg.DART ? new Vector3(F(w[2]), F(w[3]), 0) : Vector3.zero;
            int score = kind == SocialManager.Msg.DART ? int.Parse(w[4]) : kind == SocialManager.Msg.DART_TYPE ? int.Parse(w[2]) : 0;
            int multiple = kind == SocialManager.Msg.DART ? int.Parse(w[5]) : 0;
            room.OnRealTimeMessageReceived(SocialManager.Write(kind, pos, score, multiple));
        }
        else Console.WriteLine(HELP);
        Host.Step(1);
    }

    private static float F(string s)
    {
        return float.Parse(s, CultureInfo.InvariantCulture);
    }
}
