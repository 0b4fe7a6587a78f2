/*
 * Plain data holder with two public strings: a path and a file name.
 */
using UnityEngine;

public class AudioData
{
    public string m_path;
    public string m_fileName;
}
