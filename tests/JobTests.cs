using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class JobTests
	{
		[Fact]
		public void ComputersPlayAGameToItsWinner()
		{
			Player[] players = Game.Play(0, 2);
			Game.Until(() => Host.Find(Game.Table + "GameMaster/WinningLabel").activeSelf, 5000f);
			Player winner = Game.Players().Single();
			Assert.Equal(winner.name + " WINS!", Game.Text(Game.Table + "GameMaster/WinningLabel"));
			Assert.Equal(20000, winner.GetMoney());
			Assert.Equal(400, PotManager.instance.GetMinBet());
		}
	}
}
