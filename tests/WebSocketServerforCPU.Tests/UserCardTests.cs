/*
 * Tests the user card through opening, reading, the meter's write-back and recharge, on a shared
 * CardServer. WriteUser sends one user card write with fixed defaults. Its first argument picks
 * the operation passed to Cards.Write, while kind, times, amount, meter, user and type change from
 * call to call. MeterWritesBack fills file 000C as the meter would after the card is inserted.
 * Several writes are accepted or refused depending on whether that write-back has happened, so the
 * order of calls within each test matters.
 */
using System;
using System.Linq;
using Xunit;

namespace WebSocketServerforCPU.Tests
{
    public class UserCardTests : IClassFixture<CardServer>
    {
        private readonly Server server;
        public UserCardTests(CardServer server) { this.server = server; }

        /// <summary>
        /// The defaults describe one customer: meter 12345678, user 000000123456 and type 08. A
        /// recharge that differs in meter or user must be refused.
        /// </summary>
        private string WriteUser(string s001, string kind, string times = "1", string amount = "100.5",
            string meter = "12345678", string user = "000000123456", string type = "08") =>
            server.Send(Cards.Write(s001, ("1003", type), ("1004", "000000000001"), ("1016", "10"), ("1017", meter),
                ("1027", "1234"), ("1028", user), ("1043", kind), ("1046", times), ("1047", amount), ("1200", "2.5")));

        /// <summary>The meter's write-back in 000C: flag 1234, purchase times and amount, one charge record.</summary>
        private void MeterWritesBack(uint times, uint microMoney)
        {
            // Offsets: purchase times at 2, the amount in millionths at 10, a fixed 8-byte record
            // at 38 and the amount again at 50, so 54 bytes hold it all.
            byte[] data = new byte[54];
            data[0] = 0x12; data[1] = 0x34;
            BitConverter.GetBytes(times).CopyTo(data, 2);
            BitConverter.GetBytes(microMoney).CopyTo(data, 10);
            new byte[] { 27, 0x00, 0x30, 0x12, 0x05, 0x12, 0x26, 0x20 }.CopyTo(data, 38);
            BitConverter.GetBytes(microMoney).CopyTo(data, 50);
            server.MeterWrites("000C", 0, data, 2560);
        }

        [Fact]
        public void A_user_card_is_opened_read_inserted_into_the_meter_and_recharged()
        {
            server.BlankCard();

            string opened = WriteUser("3", "1");
            Assert.Contains("\"S002\": \"S(Write Card Success!)\"", opened);
            // The opening reply already gives back the amount under 1311.
            Assert.Contains("\"1311\": \"100.5\"", opened);

            var parts = Cards.Parts(server.Send(Cards.Read));
            // Before the meter writes back, the read reports errcode 2.
            Assert.Equal("S(Not insert into meter! errcode is:2)", (string)parts[0]["S002"]);
            Assert.Equal("12345678", (string)parts[0]["1017"]);
            Assert.Equal("000000123456", (string)parts[0]["1028"]);
            Assert.Equal("01(Opening Account card)", (string)parts[1]["1043"]);
            Assert.Equal("1", (string)parts[2]["1046"]);
            Assert.Equal("100.5", (string)parts[2]["1047"]);
            Assert.Equal("2.5", (string)parts[3]["1200"]);

            // 100500000 millionths is 100.5, which matches the amount written at opening.
            MeterWritesBack(1, 100500000);
            parts = Cards.Parts(server.Send(Cards.Read));
            Assert.Equal("S(Read meter successful! errcode is:0)", (string)parts[0]["S002"]);
            Assert.Equal("1", (string)parts[0]["1300"]);
            Assert.Equal("100.5", (string)parts[0]["1311"]);
            // The return flag text starts with 1234, taken from the bytes 0x12 0x34 at offset 0.
            Assert.StartsWith("1234(The meter has been processed", (string)parts[4]["1400(Return flag)"]);
            Assert.Contains("\"Recharge Currency\":\"100.5\"", (string)parts[4]["1405(Charge record)"]);

            // After the meter has written back, a recharge with times 2 is accepted, and the next
            // read is back to the not-inserted state.
            Assert.Contains("S(Write Card Success!)", WriteUser("4", "2", "2", "50"));
            parts = Cards.Parts(server.Send(Cards.Read));
            Assert.Equal("S(Not insert into meter! errcode is:2)", (string)parts[0]["S002"]);
            Assert.Equal("2", (string)parts[2]["1046"]);
            Assert.Equal("50", (string)parts[2]["1047"]);
        }

        [Fact]
        public void Amounts_prices_and_quantities_with_decimals_are_written_to_the_last_unit()
        {
            server.BlankCard();
            Assert.Contains("S(Write Card Success!)", server.Send(Cards.Write("3", ("1003", "08"), ("1004", "000000000001"),
                ("1016", "10"), ("1017", "12345678"), ("1027", "1234"), ("1028", "000000123456"), ("1043", "1"),
                ("1046", "1"), ("1047", "2.01"), ("1200", "2.01"), ("1206", "0.57"))));

            var parts = Cards.Parts(server.Send(Cards.Read));
            Assert.Equal("2.01", (string)parts[2]["1047"]);
            Assert.Equal("2.01", (string)parts[3]["1200"]);
            // Values with two decimals read back unchanged, so converting them to and from card
            // units must not lose the last digit.
            Assert.Equal("0.57", (string)parts[3]["1206"]);
        }

        [Fact]
        public void A_user_card_is_refused_before_insertion_and_for_another_meter_user_or_card()
        {
            server.BlankCard();
            // A recharge on a blank card is refused with -5.
            Assert.Equal("Write Card Failed! errcode is:-5", WriteUser("4", "2"));
            WriteUser("3", "1");

            // Before the meter writes back, a recharge is refused with errcode 2.
            Assert.Equal("Write Card Failed! errcode is:2", WriteUser("4", "2", "2"));
            Assert.Contains("S(Write Card Success!)", WriteUser("7", "1"));

            MeterWritesBack(1, 100500000);
            // After the write-back, a recharge for another meter gives -10 and one for another
            // user gives -11.
            Assert.Equal("Write Card Failed! errcode is:-10", WriteUser("4", "2", "2", meter: "12345679"));
            Assert.Equal("Write Card Failed! errcode is:-11", WriteUser("4", "2", "2", user: "000000123457"));
            // Opening again over an opened card gives -5.
            Assert.Equal("Write Card Failed! errcode is:-5", WriteUser("3", "1"));
            Assert.Equal("Write Card Failed! errcode is:-148", WriteUser("7", "2", "2"));
            // An unknown card type gives -139.
            Assert.Equal("Write Card Failed! errcode is:-139", WriteUser("4", "2", "2", type: "99"));

            server.BlankCard();
            server.Send(Cards.Write("5", ("1003", "02"), ("1016", "10"), ("1017", "12345678"), ("1027", "1234")));
            // Opening over a setting card of type 02 is refused with -139.
            Assert.Equal("Write Card Failed! errcode is:-139", WriteUser("3", "1"));
        }
    }
}
