/// <summary>
/// Each option sets its own bit, so options combine with bitwise OR.
/// </summary>
public enum AnimGenderOption
{
    Boy = 0b_00_01,
    Girl = 0b_00_10,
    BoyBoy = 0b_01_00,
    GirlGirl = 0b_10_00,
    BoyGirl = 0b_01_00_00,
    GirlBoy = 0b_10_00_00,
}
