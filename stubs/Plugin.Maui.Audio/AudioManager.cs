// Stand-in for the Plugin.Maui.Audio package, which the registry here does not serve, with only the
// members that the app calls. There is no speaker here: the player prints "audio: play" and
// "audio: stop" where a phone would start and stop the sound.
namespace Plugin.Maui.Audio;

public interface IAudioPlayer
{
    bool Loop { get; set; }
    bool IsPlaying { get; }
    void Play();
    void Stop();
}

public class AudioManager
{
    public static AudioManager Current { get; } = new AudioManager();

    public IAudioPlayer CreatePlayer(Stream audioStream) => new AudioPlayer(audioStream);

    class AudioPlayer(Stream audioStream) : IAudioPlayer
    {
        public bool Loop { get; set; }
        public bool IsPlaying { get; private set; }

        public void Play()
        {
            audioStream.Position = 0;
            IsPlaying = true;
            Console.WriteLine("audio: play");
        }

        public void Stop()
        {
            IsPlaying = false;
            Console.WriteLine("audio: stop");
        }
    }
}
