/*
 * Entry point: creates Game1, runs its loop with Run, and disposes it when Run returns.
 */
using System;

namespace torbelix
{
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            using (Game1 game = new Game1())
            {
                game.Run();
            }
        }
    }
}
