// Stand-in for the audio plug-in: there is no sound device here, so it plays nothing.
public static class AudioController
{
    public static void Play(string audioID)
    {
    }
}
