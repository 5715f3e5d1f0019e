/*
 * Tests that drive the built server over WebSocket through one Server process per test class, so
 * each test first resets the card folder itself with RemoveCard, BlankCard or MeterWrites. Each
 * then sends one JSON request and checks the exact answer text and the card files afterwards.
 * ReadAndRecycle is shared with HyReaderTests, which runs the same steps on its own server started
 * with CardMachineType 1.
 */
using System;
using System.Linq;
using Xunit;

namespace WebSocketServerforCPU.Tests
{
    public class ReaderTests : IClassFixture<CardServer>
    {

        private readonly Server server;
        public ReaderTests(CardServer server) { this.server = server; }

        internal static void ReadAndRecycle(Server server)
        {
            server.RemoveCard();
            // With no card folder, the read answer carries errCode -3.
            Assert.Equal("{\"S001\":\"1\",\"S002\":\"S(Read card failed errCode is: -3)\"}", server.Send(Cards.Read));

            server.BlankCard();
            // A read answer can hold several JSON parts joined by '@'; the first part holds the
            // status text and field 1017.
            var basic = Cards.Parts(server.Send(Cards.Read))[0];
            Assert.Equal("S(It's a new card errcode is:1)", (string)basic["S002"]);
            Assert.Equal("0000", (string)basic["1017"]);

            // Creates file 0001 as 200 zero bytes with 1, 2, 3, 8 at the start, so the recycle has
            // non-zero data to clear.
            server.MeterWrites("0001", 0, new byte[] { 1, 2, 3, 8 }, 200);
            Assert.Equal("{\"S001\":\"2\",\"S002\":\"S\"}", server.Send(Cards.Recycle));
            // CardFile throws if the file is gone, so this also requires that recycle keeps file
            // 0001 and only zeroes it.
            Assert.All(server.CardFile("0001"), b => Assert.Equal(0, b));
        }

        [Fact]
        public void Read_answers_minus_3_without_card_and_new_card_on_a_blank_card_and_recycle_clears_it()
        {
            ReadAndRecycle(server);
        }

        /// <summary>
        /// Each case lists id:size pairs: ten files on the default card, three on the big card that
        /// BlankCard(true) marks.
        /// </summary>
        [Theory]
        [InlineData(false, "0001:200 0002:100 0007:800 0008:512 0009:256 000B:2 000C:2560 000D:2560 0010:2560 0011:4096")]
        [InlineData(true, "0001:200 0002:5120 0003:15300")]
        public void Recycle_zeroes_every_file_of_a_32K_and_a_256K_card(bool big, string files)
        {
            server.BlankCard(big);
            foreach (string f in files.Split(' '))
            {
                string[] idSize = f.Split(':');
                // Fills each file to its full size with a non-zero byte, so any byte that recycle
                // misses shows up.
                byte[] full = Enumerable.Repeat((byte)0x5A, int.Parse(idSize[1])).ToArray();
                server.MeterWrites(idSize[0], 0, full, full.Length);
            }

            Assert.Equal("{\"S001\":\"2\",\"S002\":\"S\"}", server.Send(Cards.Recycle));

            foreach (string f in files.Split(' '))
            {
                string[] idSize = f.Split(':');
                byte[] data = server.CardFile(idSize[0]);
                // The length must stay the written size, so recycle must overwrite in place rather
                // than truncate.
                Assert.Equal(int.Parse(idSize[1]), data.Length);
                Assert.All(data, b => Assert.Equal(0, b));
            }
        }

        [Fact]
        public void Recycle_without_card_answers_its_error_code()
        {
            server.RemoveCard();
            Assert.Equal("{\"S001\":\"2\",\"S002\":\"E( errCode is: -3)\"}", server.Send(Cards.Recycle));
        }

        [Fact]
        public void A_request_for_another_meter_kind_gets_no_answer_and_is_logged()
        {
            server.BlankCard();

            // The expected value is an empty string, which Send returns only when an empty message
            // arrives within 3 seconds; a timeout gives null.
            Assert.Equal("", server.Send("{\"S000\":\"1\",\"S001\":\"1\"}", 3));

            Assert.Contains("Operation type is not CPU Card meter!", server.Log);
            // A normal read still gets an answer, so the rejected request did not stop the server.
            Assert.NotNull(server.Send(Cards.Read));
        }
    }

    public class HyReaderTests
    {
        [Fact]
        public void The_HY_reader_reads_and_recycles_the_card_too()
        {
            // Deleting hyrf32.dll.so from the copy makes the type-1 reader fail to load its
            // library, and the answer reports that.
            using (var withoutHyLibrary = new Server(1, without: "hyrf32.dll.so"))
            {
                withoutHyLibrary.BlankCard();
                Assert.StartsWith("E(Unable to load shared library 'hyrf32.dll'", withoutHyLibrary.Send(Cards.Read, 5));
            }
            // This class has no fixture, so it starts its own server and disposes it when the test
            // ends.
            using var server = new Server(1);
            ReaderTests.ReadAndRecycle(server);
        }
    }
}
