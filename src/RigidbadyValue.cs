/// <summary>
/// PlayRigidbodyState 의 상태별 물리 값
/// </summary>
public class RigidbadyValue
{
    public float mass;
    public float drag;
    public float gravityScale;
}
