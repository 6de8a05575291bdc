/* placeholder */
int Server_TCPOpen(int port) { return -1; }
