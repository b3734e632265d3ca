// Stand-in for the FMOD audio engine: the core types (call results and 3D attributes).
namespace FMOD
{
    public enum RESULT { OK, ERR_INVALID_HANDLE }

    public struct VECTOR
    {
        public float x, y, z;
    }

    /// <summary>Where a sound is and how it moves, as FMOD's 3D panning reads it.</summary>
    public struct ATTRIBUTES_3D
    {
        public VECTOR position, forward, up;
    }
}
