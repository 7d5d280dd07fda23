/// <summary>
/// Computes a 32-bit FNV-1a hash of a string, character by character.
/// </summary>
internal sealed class Fnv1aHasher   // FNV-1a hash
{
  internal static uint ComputeHash(string text)
  {
    uint hash = 0;

    // A null string hashes to 0.
    if (text != null)
    {
      hash = 2166136261U;
      for (int i = 0; i < text.Length; ++i)
      {
        hash = (text[i] ^ hash) * 16777619;
      }
    }

    return hash;
  }
}
