using MelraRel.Basketball.Engine;

namespace MelraRel.Basketball
{
    /// <summary>
    /// The state of a game in play, shared by the screens and saved whole when the app is left, so a
    /// new Main can bring the game back.
    /// </summary>
    public class VariableBank
    {
        // settings
        public bool IsPlaySound;
        public bool IsPlayVibrate;

        // the game
        public int ModeNo;
        public int Level;
        public int Score;
        public int Time;
        public int elapsedTimeRound;
        public int ShootCounter;
        public int Goals;
        public bool IsPause;
        public bool IsGameOver;
        public bool IsPlaying;

        // the balls and the hoop
        public int activeBall = -1;
        public int HoopHIndex;
        public float[] ballsG;
        public AEVector3[] ballSpeeds;
        public AEVector3[] ballPositions;
        public bool[] isInHoop;
        public bool[] isRecord;
        public bool[] isRecordFor;
        public bool[] isLanded;
        public bool[] isShooted;

        // double time
        public int doubleTime;
        public int doubleTimeIndex;

        // streaks and their effects
        public int GreatTimer;
        public int GreatCounter;
        public int GoalsContinue;
        public int GoalsContinueShow;
        public int GoalsContinueShow1;
        public int continuousPositionFrame;
        public int continuousEffectTime;
        public bool endShowAddScore;
        public bool beginShowAddScore;
        public int addedScore;
        public int addedScoreShowedTime;
        public bool beginShowLamp;
        public int lightEffectFrame;
    }
}
