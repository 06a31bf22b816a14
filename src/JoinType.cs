/// <summary>
/// Internal enum of room join operations: create, join, join random, or join-or-create.
/// </summary>
enum JoinType
{
    CreateRoom,
    JoinRoom,
    JoinRandomRoom,
    JoinOrCreateRoom
}
