/*
 * Tests that write setting cards on a shared CardServer fixture and read them back. Each test
 * first resets to a blank card and writes through WriteCard, which puts the common header and the
 * card type before the body. It then reads with Cards.Read and splits the reply with Cards.Parts
 * into a status and type part, a header part and a body part. Some tests also inspect raw card
 * files through CardFile, for bytes the read reply does not show, such as check bytes and the type
 * byte.
 */
using System;
using System.Linq;
using Xunit;

namespace WebSocketServerforCPU.Tests
{
    public class SettingCardTests : IClassFixture<CardServer>
    {
        private readonly Server server;
        public SettingCardTests(CardServer server) { this.server = server; }

        /// <summary>
        /// Header fields written ahead of every setting card; part 1 of the read reply gives 1017
        /// back from here.
        /// </summary>
        private static readonly (string, string)[] Header = { ("1016", "10"), ("1017", "12345678"), ("1027", "1234") };

        /// <summary>
        /// The order is header, then the 1003 type entry, then the body; the server's raw reply
        /// text is returned.
        /// </summary>
        private string WriteCard(string type, params (string, string)[] body) =>
            server.Send(Cards.Write("5", Header.Append(("1003", type)).Concat(body).ToArray()));

        [Theory]
        [InlineData("02", "1220", "87654321", "87654321")]
        [InlineData("05", "1230", "2026-12-10 13:45:30", "2026-12-10 13:45:30")]
        [InlineData("0A", "1270", "00000000000000000000000000000011", "00000000000000000000000000000011")]
        [InlineData("0A", "1271", "0.29", "0.29")]
        [InlineData("0C", "1240", "02", "02(Fully close)")]
        [InlineData("0E", "1281", "5", "05")]
        [InlineData("10", "1292", "20.5", "20.5")]
        [InlineData("13", "1250", "0123456789ABCDEF", "0123456789ABCDEF")]
        [InlineData("F9", "1261", "30", "30")]
        public void A_setting_card_written_on_a_blank_card_reads_back_what_was_written(string type, string no, string value, string back)
        {
            // The class fixture shares one server across all tests in this class, so each case
            // resets the card first or it would find the card the previous case left.
            server.BlankCard();

            Assert.Contains("\"S002\": \"S(Write Card Success!)\"", WriteCard(type, (no, value)));

            var parts = Cards.Parts(server.Send(Cards.Read));
            Assert.Equal("S(Read meter successful! errcode is:0)", (string)parts[0]["S002"]);
            Assert.Equal(type, (string)parts[0]["1003"]);
            Assert.Equal("12345678", (string)parts[1]["1017"]);
            // back can differ from value because the read formats some fields: for type 0C it
            // turns 02 into "02(Fully close)", and for type 0E it pads 5 to 05.
            Assert.Equal(back, (string)parts[2][no]);
        }

        [Fact]
        public void The_super_clear_card_body_is_the_encrypted_code_with_its_check_byte()
        {
            server.BlankCard();

            Assert.Contains("S(Write Card Success!)", WriteCard("00"));

            var body = Cards.Parts(server.Send(Cards.Read))[2];
            byte[] code = Convert.FromHexString((string)body["1210"]);
            Assert.NotEqual(new byte[8], code);
            Assert.Equal("00000000000000", (string)body["1211"]);
            // The check byte is the byte sum of the code cut to 8 bits, as two hex digits: bytes
            // 0xF0 and 0x20 sum to 0x110, which gives "10".
            Assert.Equal(((byte)code.Sum(b => b)).ToString("X2"), (string)body["1212"]);
        }

        [Fact]
        public void The_change_meter_card_is_written_on_a_256K_card_only()
        {
            server.BlankCard();
            // A failure comes back as a bare string rather than JSON, hence Equal instead of
            // Contains.
            Assert.Equal("Write Card Failed! errcode is:-139", WriteCard("2E", ("1323", "11112222")));

            server.BlankCard(big: true);
            Assert.Contains("S(Write Card Success!)", WriteCard("2E", ("1323", "11112222"), ("1324", "55.5")));

            var body = Cards.Parts(server.Send(Cards.Read))[2];
            Assert.Equal("11112222", (string)body["1323"]);
            Assert.Equal("55.5", (string)body["1324"]);
            byte[] file = server.CardFile("0002");
            // Byte 31 of file 0002 holds the low 8 bits of the sum of bytes 0 to 30.
            Assert.Equal((byte)file.Take(31).Sum(b => b), file[31]);
        }

        [Fact]
        public void The_ECDSA_card_writes_its_520_bytes_to_file_0007()
        {
            server.BlankCard();
            string key = string.Concat(Enumerable.Repeat("AB", 34));

            Assert.Contains("S(Write Card Success!)", WriteCard("FD", ("1331", key)));

            byte[] file = server.CardFile("0007");
            // 34 copies of AB decode to 34 bytes of 0xAB, which are expected at offsets 34 to 67
            // of file 0007.
            Assert.Equal(Convert.FromHexString(key), file.Skip(34).Take(34).ToArray());
            // Byte 3 of file 0001 holds the card type, here 0xFD.
            Assert.Equal(0xFD, server.CardFile("0001")[3]);
        }

        [Fact]
        public void A_setting_card_is_not_written_over_a_card_of_another_type()
        {
            server.BlankCard();
            WriteCard("05", ("1230", "2026-12-10 13:45:30"));

            Assert.Equal("Write Card Failed! errcode is:1", WriteCard("02", ("1220", "1")));

            // The refused write leaves the type byte at 0x05 from the first write.
            Assert.Equal(0x05, server.CardFile("0001")[3]);
            Assert.Equal("Write Card Failed! errcode is:-139", WriteCard("26"));
        }
    }
}
