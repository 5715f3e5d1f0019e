/*
 * Tests the single read card and the STS card on a shared CardServer, resetting to a blank card at
 * the start of each test. Cards are written with Cards.Write and read with Cards.Read, and
 * Cards.Parts splits the reply into indexed JSON objects. MeterWrites puts data into a card file
 * as the meter would, so a following read can report what the meter wrote back. CardFile and
 * CardDir expose the card files for checks at the byte level. The STS tests cover writing and
 * rewriting, the price and write-back fields in the read, and the reasons a write is refused.
 */
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace WebSocketServerforCPU.Tests
{
    public class SingleReadCardTests : IClassFixture<CardServer>
    {
        private readonly Server server;
        public SingleReadCardTests(CardServer server) { this.server = server; }

        [Fact]
        public void The_single_read_card_reads_the_meter_once_the_meter_wrote_back()
        {
            server.BlankCard();
            Assert.Contains("S(Write Card Success!)",
                server.Send(Cards.Write("5", ("1003", "14"), ("1016", "10"), ("1017", "12345678"), ("1027", "1234"))));

            var parts = Cards.Parts(server.Send(Cards.Read));
            // Until the meter writes back, the read reports errcode 2 and only the card's own
            // fields.
            Assert.Equal("S(Not insert into meter! errcode is:2)", (string)parts[0]["S002"]);
            Assert.Equal("14", (string)parts[1]["1003"]);

            // Write-back layout: flag bytes 0x12 0x34 at 0, the meter number as a uint at offset 2
            // and the remaining amount as a uint at offset 10, laid out by BitConverter in the
            // machine's byte order.
            byte[] back = new byte[14];
            back[0] = 0x12; back[1] = 0x34;
            BitConverter.GetBytes(12345678u).CopyTo(back, 2);
            BitConverter.GetBytes(7000000u).CopyTo(back, 10);
            server.MeterWrites("0011", 0, back, 4096);

            parts = Cards.Parts(server.Send(Cards.Read));
            Assert.Equal("S(Read meter successful! errcode is:0)", (string)parts[0]["S002"]);
            Assert.Equal("12345678", (string)parts[2]["1501(Meter number)"]);
            // The stored 7000000 is read as 7, so the amount is held in millionths.
            Assert.Equal("7", (string)parts[2]["1502(Remaining amount)"]);
        }
    }

    public class StsCardTests : IClassFixture<CardServer>
    {
        private readonly Server server;
        public StsCardTests(CardServer server) { this.server = server; }

        /// <summary>
        /// 1003 is fixed to FA; id, meter and a comma-separated token list fill 1004 to 1006, and
        /// any extra fields follow the fixed ones.
        /// </summary>
        private string WriteSts(string id, string meter, string tokens, params (string, string)[] more) =>
            server.Send(Cards.Write("3", new[] { ("1003", "FA"), ("1004", id), ("1005", meter), ("1006", tokens),
                ("1016", "MW-X"), ("1027", "5") }.Concat(more).ToArray()));

        /// <summary>
        /// Builds n tokens of 20 zero-padded digits, e.g. Tokens(2) is 19 zeros then 1, a comma,
        /// then 19 zeros then 2.
        /// </summary>
        private static string Tokens(int n) => string.Join(",", Enumerable.Range(1, n).Select(i => i.ToString().PadLeft(20, '0')));

        [Fact]
        public void The_STS_card_is_written_read_and_written_again()
        {
            server.BlankCard();

            string first = WriteSts("112233445566", "00000012345678", Tokens(2), ("1087", "2"), ("1088", "2026-12-01 00:00:00"),
                ("1101", "1.5,2.5"), ("1102", "10"), ("1271", "100"), ("1306", "5"));
            Assert.Contains("\"S002\": \"S(Write Card Success!)\"", first);

            var parts = Cards.Parts(server.Send(Cards.Read));
            Assert.Equal("S(Read meter successful! errcode is:0)", (string)parts[0]["S002"]);
            Assert.Equal("112233445566", (string)parts[0]["1004"]);
            // STS read keys carry a colon suffix (here ".:"), so the lookups use the keys exactly
            // as the reply gives them.
            Assert.Equal("00000012345678", (string)parts[1]["1005.:"]);
            Assert.Equal("2026-12-01 00:00:00", (string)parts[1]["1088:"]);
            // 1101-n is the n-th price counting from 1: from "1.5,2.5", 1101-2 is 2.5.
            Assert.Equal("2.5", (string)parts[1]["1101-2:"]);
            Assert.Equal("100", (string)parts[1]["1271:"]);
            // Each 20-digit token is stored as 10 bytes of packed digits, so two tokens fill the
            // 20 bytes at offsets 24 to 43, and their hex equals the tokens joined without commas.
            Assert.Equal(Tokens(2).Replace(",", ""), Convert.ToHexString(server.CardFile("0008").Skip(24).Take(20).ToArray()));

            // Writing again with the same id and meter is accepted.
            Assert.Contains("S(Write Card Success!)", WriteSts("112233445566", "00000012345678", Tokens(1)));
        }

        [Fact]
        public void The_STS_card_read_shows_no_price_without_a_count_and_keeps_the_meter_write_back_apart()
        {
            server.BlankCard();
            WriteSts("112233445566", "00000012345678", Tokens(1), ("1271", "100"));
            // Without 1087 the read lists no prices at all, not even 1101-0:.
            Assert.False(Cards.Parts(server.Send(Cards.Read))[1].ContainsKey("1101-0:"));

            server.BlankCard();
            WriteSts("112233445566", "00000012345678", Tokens(1), ("1087", "1"), ("1101", "2.01,4.02"), ("1102", "10"), ("1271", "100"));
            server.MeterWrites("0008", 0, new byte[] { 1 }, 512);
            // The value 90000000 at offset 204 of 000C is read as 90, while the card's own 1271:
            // stays 100.
            server.MeterWrites("000C", 204, BitConverter.GetBytes(90000000), 2560);

            var sts = Cards.Parts(server.Send(Cards.Read))[1];
            Assert.Equal("2.01", (string)sts["1101-1:"]);
            Assert.Equal("100", (string)sts["1271:"]);
            // The meter write-back is reported under its own 000C: object rather than replacing
            // the card's fields.
            Assert.Equal("90", (string)sts["000C:"]["1271:"]);
            Assert.False(((JObject)sts["000C:"]).ContainsKey("1101-0:"));
        }

        [Fact]
        public void The_STS_card_write_refuses_another_card_id_meter_and_too_many_tokens()
        {
            server.BlankCard();
            // Eleven tokens are refused even on a blank card.
            Assert.Equal("Write Card Failed! Token too much", WriteSts("112233445566", "00000012345678", Tokens(11)));
            WriteSts("112233445566", "00000012345678", Tokens(2));

            // A different customer id on an already written card is refused.
            Assert.Equal("Write Card Failed! Customer number is wrong", WriteSts("999999999999", "00000012345678", Tokens(1)));
            // A different meter for the same id is refused as a full card.
            Assert.Equal("Write Card Failed! Card is full", WriteSts("112233445566", "00000087654321", Tokens(1)));
            // Ten more tokens on top of the two already stored are refused.
            Assert.Equal("Write Card Failed! Token too much", WriteSts("112233445566", "00000012345678", Tokens(10)));

            server.BlankCard();
            server.Send(Cards.Write("5", ("1003", "02"), ("1016", "10"), ("1017", "1"), ("1027", "1")));
            Assert.Equal("Write Card Failed! Card type is wrong", WriteSts("112233445566", "00000012345678", Tokens(1)));

            server.BlankCard(big: true);
            Assert.Equal("Write Card Failed! errcode is:-4", WriteSts("112233445566", "00000012345678", Tokens(1)));
            // A refused write on the big blank card must not create file 0001.
            Assert.False(File.Exists(Path.Combine(server.CardDir, "0001")));
        }
    }
}
