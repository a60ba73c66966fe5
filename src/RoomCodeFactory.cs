/// <summary>
/// Packs a stake into an integer room code and reads it back: the BetTypeAmount value is multiplied
/// by 100000 and a random number below 100000 fills the low five digits. Integer division by 100000
/// recovers the enum value, which maps back to a coin amount.
/// </summary>
public class RoomCodeFactory
{
	public static int CoinToRoomCode (int coin)
	{
		BetTypeAmount amount = CoinToBetTypeAmount (coin);
		const int random = 100000;
		int randNumber = UnityEngine.Random.Range (0, random);
		// For an enum value of 2 and random 4321 the code is 204321, and 204321 / 100000 gives 2
		// again.
		int roomCode = (int)amount * random + randNumber;
		return roomCode;
	}

	public static BetType CoinToBetType (int coin)
	{
		return BetType.Crystal;
	}

	public static BetTypeAmount ConvertRoomCodeToBetType (int _coderoom)
	{		
		const int random = 100000;
		int roomCodeAmount = _coderoom / random;
		BetTypeAmount result = (BetTypeAmount)roomCodeAmount;
		return result;
	}

	public static int RoomCodeToCoin (int roomCode)
	{
		BetTypeAmount betTypeAmount = ConvertRoomCodeToBetType (roomCode);
		return BetTypeToCoin (betTypeAmount);
	}

	/// <summary>
	/// Any amount not listed maps to Nothing, which BetTypeToCoin turns into 0.
	/// </summary>
	public static BetTypeAmount CoinToBetTypeAmount (int gold)
	{
		switch (gold) {
		case 1000:
			return BetTypeAmount.Gold1000;
		case 3000:
			return BetTypeAmount.Gold3000;
		case 5000:
			return BetTypeAmount.Gold5000;
		case 10000:
			return BetTypeAmount.Gold10000;
		case 5:
			return BetTypeAmount.Crystal5;        
		default:
			return BetTypeAmount.Nothing;
		}
	}

	static int BetTypeToCoin (BetTypeAmount betType)
	{
		switch (betType) {
		case BetTypeAmount.Gold1000: return 1000;
		case BetTypeAmount.Gold3000: return 3000;
		case BetTypeAmount.Gold5000: return 5000;
		case BetTypeAmount.Gold10000: return 10000;
		case BetTypeAmount.Crystal5: return 5;
		default: return 0;
		}
	}
	
}
