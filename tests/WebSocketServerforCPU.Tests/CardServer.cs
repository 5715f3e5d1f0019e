namespace WebSocketServerforCPU.Tests
{
    /// <summary>One Decard-reader server shared by the tests of a class.</summary>
    public class CardServer : Server { }
}
